using System;
using System.Threading.Tasks;
using cleaner.API;
using cleaner.Models;
using Xunit;

namespace Program.Tests
{
    public class ApiManagerTests
    {
        [Fact]
        public async Task GetReadsAGoodAnswerIntoTheModel()
        {
            using var server = new LoopbackServer((path, n) => (200, "{\"show_upgrade\":\"yes\",\"show_buy_now\":\"no\"}"));
            var result = await new ApiManager(server.Url).GetAsync<SettingDataResponse>("/api/get-settings");
            Assert.Equal("GET /api/get-settings ", server.Next());
            Assert.Equal("yes", result!.show_upgrade);
            Assert.Equal("no", result.show_buy_now);
        }

        [Fact]
        public async Task PostSendsTheDetailsAndReadsTheActivation()
        {
            using var server = new LoopbackServer((path, n) => (200, "{\"token\":\"K-1\",\"user_id\":7,\"plan_id\":2,\"expire_day\":\"2027-01-31\",\"system_optimizer\":\"yes\"}"));
            var result = await new ApiManager(server.Url).PostAsync<TokenActivationresponse>("/api/user-token-activate",
                new ActivationDetails { token = "K-1", macAd = "00AA", country_id = 3 });
            string received = server.Next();
            Assert.StartsWith("POST /api/user-token-activate {", received);
            Assert.Contains("\"token\":\"K-1\"", received);
            Assert.Contains("\"macAd\":\"00AA\"", received);
            Assert.Contains("\"country_id\":3", received);
            Assert.Equal(7, result!.user_id);
            Assert.Equal("2027-01-31", result.expire_day);
            Assert.Equal("yes", result.system_optimizer);
        }

        [Fact]
        public async Task RefusalGivesNullAndTheServiceMessage()
        {
            using var server = new LoopbackServer((path, n) => (422, "{\"message\":\"Invalid token\",\"status\":\"error\"}"));
            var api = new ApiManager(server.Url);
            Assert.Null(await api.PostAsync<TokenActivationresponse>("/api/user-token-activate", new ActivationDetails()));
            Assert.Equal("Invalid token", api.LastError);
        }

        [Fact]
        public async Task ServerErrorWithoutJsonGivesNull()
        {
            using var server = new LoopbackServer((path, n) => (500, "<html>oops</html>"));
            var api = new ApiManager(server.Url);
            Assert.Null(await api.GetAsync<CountryResponse>("/api/get-countries"));
            Assert.False(string.IsNullOrEmpty(api.LastError));
        }

        [Fact]
        public async Task RefusedConnectionGivesNull()
        {
            var api = new ApiManager("http://127.0.0.1:" + LoopbackServer.FreePort());
            Assert.Null(await api.GetAsync<SettingDataResponse>("/api/get-settings"));
            Assert.NotNull(api.LastError);
        }
    }
}
