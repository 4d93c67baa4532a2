// Stand-in for the music service: the HTTP listener on 127.0.0.1 that tests start in-process.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace MusicService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers every request path the music client builds. Start(0) picks
    /// a free port; BaseAddress is then the value to give the clients' base address setting.
    /// </summary>
    public sealed class MusicServiceHost : IDisposable
    {
        /// <summary>
        /// The header every answer of the service carries.
        /// </summary>
        public const string ServiceHeaderName = "X-GarvaTo-Api";

        private HttpListener _listener;
        private Task _loop;
        private ServiceRouter _router;

        public int Port { get; private set; }

        /// <summary>
        /// e.g. "http://127.0.0.1:8801/"
        /// </summary>
        public string BaseAddress
        {
            get { return "http://127.0.0.1:" + this.Port.ToString(CultureInfo.InvariantCulture) + "/"; }
        }

        /// <summary>
        /// The in-memory state of users, tokens and their data, for tests to look at.
        /// </summary>
        public UserStore Users
        {
            get { return this._router == null ? null : this._router.Users; }
        }

        /// <summary>
        /// Waits this long before answering each request (tests of client timeouts).
        /// </summary>
        public TimeSpan ResponseDelay { get; set; }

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

            this._router = new ServiceRouter(Catalogue.Load(() => this.BaseAddress));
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
            listener.Stop();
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

        /// <summary>
        /// Raised for each request answered: "METHOD /path?query -> status" (what the stand-in received).
        /// </summary>
        public event Action<string> RequestAnswered;

        private async Task HandleAsync(HttpListenerContext context)
        {
            ServiceResponse answer;
            try
            {
                if (this.ResponseDelay > TimeSpan.Zero)
                {
                    await Task.Delay(this.ResponseDelay).ConfigureAwait(false);
                }

                answer = this._router.Handle(ServiceRequest.From(context.Request));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                answer = ServiceResponse.Error(HttpStatusCode.InternalServerError, "internalerror");
            }

            var answered = this.RequestAnswered;
            if (answered != null)
            {
                answered(context.Request.HttpMethod + " " + context.Request.RawUrl + " -> " + (int)answer.Status);
            }

            try
            {
                var response = context.Response;
                response.StatusCode = (int)answer.Status;
                response.Headers[ServiceHeaderName] = "stand-in";
                response.Headers["Date"] = DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture);
                if (answer.Location != null)
                {
                    response.RedirectLocation = answer.Location;
                }

                if (answer.ContentType != null)
                {
                    response.ContentType = answer.ContentType;
                }

                var body = context.Request.HttpMethod == "HEAD" ? new byte[0] : answer.Body ?? new byte[0];
                response.ContentLength64 = body.Length;
                if (body.Length > 0)
                {
                    await response.OutputStream.WriteAsync(body, 0, body.Length).ConfigureAwait(false);
                }

                response.Close();
            }
            catch (Exception)
            {
                // The client went away; nothing to answer.
            }
        }
    }
}
