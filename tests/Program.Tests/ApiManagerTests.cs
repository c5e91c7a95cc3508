using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using cleaner.API;
using cleaner.Models;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A loopback HttpListener that answers one request with the given status and body.
    /// </summary>
    public sealed class OneAnswerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string BaseUrl { get; }
        public Task<string> Received { get; }

        public OneAnswerServer(int status, string body)
        {
            BaseUrl = "http://127.0.0.1:" + FreePort();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            Received = Task.Run(async () =>
            {
                var context = await _listener.GetContextAsync();
                string request = context.Request.HttpMethod + " " + context.Request.Url!.AbsolutePath + " " +
                    await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
                return request;
            });
        }

        public static int FreePort()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        public void Dispose() { _listener.Close(); }
    }

    public class ApiManagerTests
    {
        [Fact]
        public async Task GetReadsAGoodAnswerIntoTheModel()
        {
            using var server = new OneAnswerServer(200, "{\"show_upgrade\":\"yes\",\"show_buy_now\":\"no\"}");
            var result = await new ApiManager(server.BaseUrl).GetAsync<SettingDataResponse>("/api/get-settings");
            Assert.Equal("GET /api/get-settings ", await server.Received);
            Assert.Equal("yes", result!.show_upgrade);
            Assert.Equal("no", result.show_buy_now);
        }

        [Fact]
        public async Task PostSendsTheDetailsAndReadsTheActivation()
        {
            using var server = new OneAnswerServer(200, "{\"token\":\"K-1\",\"user_id\":7,\"plan_id\":2,\"expire_day\":\"2027-01-31\",\"system_optimizer\":\"yes\"}");
            var result = await new ApiManager(server.BaseUrl).PostAsync<TokenActivationresponse>("/api/user-token-activate",
                new ActivationDetails { token = "K-1", macAd = "00AA", country_id = 3 });
            string received = await server.Received;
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
            using var server = new OneAnswerServer(422, "{\"message\":\"Invalid token\",\"status\":\"error\"}");
            var api = new ApiManager(server.BaseUrl);
            Assert.Null(await api.PostAsync<TokenActivationresponse>("/api/user-token-activate", new ActivationDetails()));
            Assert.Equal("Invalid token", api.LastError);
        }

        [Fact]
        public async Task ServerErrorWithoutJsonGivesNull()
        {
            using var server = new OneAnswerServer(500, "<html>oops</html>");
            var api = new ApiManager(server.BaseUrl);
            Assert.Null(await api.GetAsync<CountryResponse>("/api/get-countries"));
            Assert.False(string.IsNullOrEmpty(api.LastError));
        }

        [Fact]
        public async Task RefusedConnectionGivesNull()
        {
            var api = new ApiManager("http://127.0.0.1:" + OneAnswerServer.FreePort());
            Assert.Null(await api.GetAsync<SettingDataResponse>("/api/get-settings"));
            Assert.NotNull(api.LastError);
        }
    }
}
