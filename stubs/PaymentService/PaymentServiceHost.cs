// Stand-in for the payment service: the HTTP listener on 127.0.0.1 that tests start in-process.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PaymentService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers the requests the payment libraries build. Start(0) picks a
    /// free port; BaseAddress is the value for the libraries' service address settings.
    /// Payments are never taken: authorisations and purchases are refused unless the embedding
    /// code (a test) sets <see cref="AuthorizesPayments"/>.
    /// </summary>
    public sealed class PaymentServiceHost : IDisposable
    {
        private HttpListener _listener;
        private Task _loop;
        private PaymentRouter _router;

        public PaymentServiceHost()
        {
            this.Accounts = new AccountStore();
        }

        public int Port { get; private set; }

        /// <summary>
        /// e.g. "http://127.0.0.1:8802/"
        /// </summary>
        public string BaseAddress
        {
            get { return "http://127.0.0.1:" + this.Port.ToString(CultureInfo.InvariantCulture) + "/"; }
        }

        /// <summary>
        /// Purchase sessions, stored cards and addresses of the accounts that called.
        /// </summary>
        public AccountStore Accounts { get; private set; }

        /// <summary>
        /// False (the default): every payment is refused. Only code that hosts the service in-process
        /// can set it; there is no command line or environment switch for it.
        /// </summary>
        public bool AuthorizesPayments { get; set; }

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

            this._router = new PaymentRouter(this, CardRules.Load());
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

        private async Task HandleAsync(HttpListenerContext context)
        {
            ServiceAnswer answer;
            try
            {
                answer = this._router.Handle(ServiceRequest.From(context.Request));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                answer = ServiceAnswer.Text(HttpStatusCode.InternalServerError, "internal error");
            }

            try
            {
                var response = context.Response;
                response.StatusCode = (int)answer.Status;
                response.ContentType = answer.ContentType;
                var body = Encoding.UTF8.GetBytes(answer.Body ?? string.Empty);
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
