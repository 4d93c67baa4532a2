using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Libraries.Tests
{
    /// <summary>A tiny HTTP server on 127.0.0.1 for tests of the utilities' web requests; counts the requests it answers.</summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Action<HttpListenerContext> handler;
        private int requests;

        public LocalHttpServer(Action<HttpListenerContext> handler)
        {
            this.handler = handler;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUri = new Uri("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add(BaseUri.ToString());
            listener.Start();
            Task.Run(Serve);
        }

        public Uri BaseUri { get; private set; }

        public int Requests => Volatile.Read(ref requests);

        public void Dispose() => listener.Close();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                Interlocked.Increment(ref requests);
                handler(context);
                context.Response.Close();
            }
        }
    }
}
