using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Program.Tests
{
    // A loopback server for the HTTP tests: answers each request with answer(path, request number) and records "METHOD path body".
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Url { get; }
        public BlockingCollection<string> Requests { get; } = new BlockingCollection<string>();

        public LoopbackServer(Func<string, int, (int, string)> answer)
        {
            Url = $"http://127.0.0.1:{FreePort()}/";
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

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public string Next() => Requests.TryTake(out string? r, 10000) ? r : "timeout";

        public void Dispose() { _listener.Stop(); _listener.Close(); }
    }
}
