// Stand-in support: the local HTTP host the service stand-ins share (an HttpListener on 127.0.0.1).
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace LocalHttp
{
    /// <summary>
    /// Listens on 127.0.0.1 and hands each request to <see cref="HandleAsync"/> on the thread pool. Start(0) picks
    /// a free port; BaseAddress is then the value to give the clients' base address setting.
    /// </summary>
    public abstract class LocalHttpHost : IDisposable
    {
        private HttpListener _listener;
        private Task _loop;

        public int Port { get; private set; }

        /// <summary>
        /// e.g. "http://127.0.0.1:8801/"
        /// </summary>
        public virtual string BaseAddress
        {
            get { return "http://127.0.0.1:" + this.Port.ToString(CultureInfo.InvariantCulture) + "/"; }
        }

        public void Start(int port = 0)
        {
            if (this._listener != null)
            {
                throw new InvalidOperationException("Already started");
            }

            for (var attempt = 0; ; attempt++)
            {
                var chosen = port == 0 ? FreePort() : port;
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + chosen.ToString(CultureInfo.InvariantCulture) + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    if (port != 0 || attempt >= 5)
                    {
                        throw;
                    }

                    continue;
                }

                this._listener = listener;
                this.Port = chosen;
                break;
            }

            this.OnStarted();
            this._loop = Task.Run(this.AcceptLoopAsync);
        }

        public void Stop()
        {
            var listener = this._listener;
            if (listener == null)
            {
                return;
            }

            this._listener = null;
            // Close alone: Stop and then Close would release the port twice, and the second release binds it again.
            listener.Close();
            try
            {
                this._loop.Wait(TimeSpan.FromSeconds(5));
            }
            catch (AggregateException)
            {
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// Called once the listener runs (Port and BaseAddress are known), before the first request is taken.
        /// </summary>
        protected virtual void OnStarted()
        {
        }

        /// <summary>
        /// Answers one request (on a thread-pool thread; requests may be answered at the same time).
        /// </summary>
        protected abstract Task HandleAsync(HttpListenerContext context);

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task AcceptLoopAsync()
        {
            var listener = this._listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                var ignored = Task.Run(() => this.HandleAsync(context));
            }
        }
    }
}
