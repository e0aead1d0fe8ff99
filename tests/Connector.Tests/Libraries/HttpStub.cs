/*
 * Serves HTTP on loopback for one test. The constructor finds a free port by binding a TcpListener
 * to port 0 and releasing it, then starts an HttpListener at that URL and a background loop. The
 * loop handles one request at a time: it records the path without slashes, the "token" header and
 * the body, then writes the status and JSON body that Reply returns. Dispose stops the listener,
 * which makes the pending GetContextAsync throw and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Connector.Tests.Libraries
{
    /// <summary>
    /// A loopback HTTP server for one test: each request's path and body are recorded and the
    /// answer comes from Reply (status and body).
    /// </summary>
    public sealed class HttpStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly ConcurrentQueue<(string Path, string Token, string Body)> Requests = new ConcurrentQueue<(string, string, string)>();
        public Func<string, string, string, (int Status, string Body)> Reply { get; set; }
        public string Url { get; }

        public HttpStub(Func<string, string, string, (int, string)> reply)
        {
            Reply = reply;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Any failure while waiting, including the one caused by Dispose, ends the loop
                // silently.
                try { context = await listener.GetContextAsync(); } catch { return; }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // Trimming slashes turns "/auth" into "auth", the form that tests compare paths
                // against.
                string path = context.Request.Url.AbsolutePath.Trim('/');
                // The token is null when the request has no token header.
                string token = context.Request.Headers["token"];
                Requests.Enqueue((path, token, body));
                // Reply is read on each request, so it can be replaced while the stub runs.
                var (status, reply) = Reply(path, token, body);
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
