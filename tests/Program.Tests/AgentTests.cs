using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelveDor.Service;
using Xunit;

namespace Program.Tests
{
    // A loopback stand-in for the push server: answers each request with the next (status, body).
    public sealed class PushServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Url { get; }
        public BlockingCollection<string> Requests { get; } = new BlockingCollection<string>();

        public PushServer(Func<string, int, (int, string)> answer)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(async () =>
            {
                int count = 0;
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await _listener.GetContextAsync(); } catch { return; }
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    string path = ctx.Request.Url!.AbsolutePath;
                    var (status, reply) = answer(path, count++);
                    Requests.Add(ctx.Request.HttpMethod + " " + path + " " + body);
                    ctx.Response.StatusCode = status;
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });
        }

        public string Next() => Requests.TryTake(out string? r, 10000) ? r : "timeout";

        public void Dispose() { _listener.Stop(); _listener.Close(); }
    }

    public class AgentBackgroundServiceTests
    {
        private const string OneNotice = "{\"success\":true,\"data\":[{\"id\":7,\"title\":\"Hi\",\"push_body\":\"Body\"}]}";

        [Fact]
        public async Task PollReadsNoticesAndReportsEachRead()
        {
            using var server = new PushServer((path, n) => (200, path.EndsWith("get-push-notification") ? OneNotice : "{}"));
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
            using var server = new PushServer((path, n) => n == 0 ? (500, "") : (200, OneNotice));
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
            using var server = new PushServer((path, n) => (200, "{\"success\":true,\"data\":[]}"));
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
