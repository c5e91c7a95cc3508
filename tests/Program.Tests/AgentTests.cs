using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using WelveDor.Service;
using Xunit;

namespace Program.Tests
{
    public class AgentBackgroundServiceTests
    {
        private const string OneNotice = "{\"success\":true,\"data\":[{\"id\":7,\"title\":\"Hi\",\"push_body\":\"Body\"}]}";

        [Fact]
        public async Task PollReadsNoticesAndReportsEachRead()
        {
            using var server = new LoopbackServer((path, n) => (200, path.EndsWith("get-push-notification") ? OneNotice : "{}"));
            using var cts = new CancellationTokenSource();
            var service = new AgentBackgroundService(new HttpClient { BaseAddress = new Uri(server.Url) }, TimeSpan.FromMilliseconds(100));
            Task run = service.StartAsync(cts.Token);

            Assert.Equal("GET /api/get-push-notification ", server.Next());
            Assert.Equal("POST /api/read-push-notification {\"id\":7}", server.Next());
            // The same notice on the next poll is not shown or reported again.
            Assert.Equal("GET /api/get-push-notification ", server.Next());
            Assert.Equal("GET /api/get-push-notification ", server.Next());
            cts.Cancel();
            await run.WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task FailedRequestDoesNotStopTheLoop()
        {
            using var server = new LoopbackServer((path, n) => n == 0 ? (500, "") : (200, OneNotice));
            using var cts = new CancellationTokenSource();
            var service = new AgentBackgroundService(new HttpClient { BaseAddress = new Uri(server.Url) }, TimeSpan.FromMilliseconds(100));
            Task run = service.StartAsync(cts.Token);

            Assert.Equal("GET /api/get-push-notification ", server.Next());
            Assert.Equal("GET /api/get-push-notification ", server.Next());
            Assert.Equal("POST /api/read-push-notification {\"id\":7}", server.Next());
            cts.Cancel();
            await run.WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task CancellationEndsStartAsyncDuringTheWait()
        {
            using var server = new LoopbackServer((path, n) => (200, "{\"success\":true,\"data\":[]}"));
            using var cts = new CancellationTokenSource();
            var service = new AgentBackgroundService(new HttpClient { BaseAddress = new Uri(server.Url) });
            Task run = service.StartAsync(cts.Token);

            Assert.Equal("GET /api/get-push-notification ", server.Next());
            cts.Cancel();
            await run.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(run.IsCompletedSuccessfully);
        }
    }
}
