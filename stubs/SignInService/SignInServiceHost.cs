// Stand-in for the account sign-in service: the HTTP listener on 127.0.0.1 (standalone or started in-process by tests).
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SignInService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers the sign-in SDK's requests (see <see cref="SignInRouter"/>). Start(0) picks
    /// a free port; <see cref="BaseAddress"/> is the value for the SDK's NOA_SERVER_URL setting.
    /// </summary>
    public sealed class SignInServiceHost : IDisposable
    {
        private HttpListener _listener;
        private Task _loop;
        private SignInRouter _router;

        public SignInServiceHost(AccountStore accounts)
        {
            this.Accounts = accounts;
            this.Tokens = new TokenIssuer(accounts.Data.TokenKey);
        }

        public AccountStore Accounts { get; }

        public TokenIssuer Tokens { get; }

        public int Port { get; private set; }

        /// <summary>e.g. "http://127.0.0.1:8791/"</summary>
        public string BaseAddress
        {
            get { return "http://127.0.0.1:" + this.Port.ToString(CultureInfo.InvariantCulture) + "/"; }
        }

        /// <summary>Number of requests answered (any route).</summary>
        public int RequestCount { get; private set; }

        /// <summary>Optional log of "METHOD path -> status" lines.</summary>
        public Action<string> Log { get; set; }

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

            this._router = new SignInRouter(this.Accounts, this.Tokens, () => this.BaseAddress);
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
            while (true)
            {
                var listener = this._listener;
                if (listener == null)
                {
                    return;
                }
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => this.Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            ServiceResponse answer;
            try
            {
                answer = this._router.Handle(ServiceRequest.Read(context.Request));
            }
            catch (Exception ex)
            {
                answer = ServiceResponse.Xml(Replies.Error("operationFailed", ex.Message), 500);
            }

            try
            {
                var response = context.Response;
                response.StatusCode = answer.Status;
                response.ContentType = answer.ContentType;
                response.Headers["Date"] = DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture);
                response.Headers["Cache-Control"] = "no-cache";
                byte[] body = Encoding.UTF8.GetBytes(answer.Body);
                response.ContentLength64 = body.Length;
                if (context.Request.HttpMethod != "HEAD" && body.Length > 0)
                {
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
            }
            this.RequestCount++;
            var log = this.Log;
            if (log != null)
            {
                string detail = answer.Status >= 400 ? " " + answer.Body : string.Empty;
                log(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + answer.Status + detail);
            }
        }
    }
}
