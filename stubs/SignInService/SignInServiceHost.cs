// Stand-in for the account sign-in service: the HTTP listener on 127.0.0.1 (standalone or started in-process by tests).
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;

namespace SignInService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers the sign-in SDK's requests (see <see cref="SignInRouter"/>). Start(0) picks
    /// a free port; <see cref="BaseAddress"/> is the value for the SDK's NOA_SERVER_URL setting.
    /// </summary>
    public sealed class SignInServiceHost : LocalHttpHost
    {
        private SignInRouter _router;

        public SignInServiceHost(AccountStore accounts)
        {
            this.Accounts = accounts;
            this.Tokens = new TokenIssuer(accounts.Data.TokenKey);
        }

        public AccountStore Accounts { get; }

        public TokenIssuer Tokens { get; }

        /// <summary>Number of requests answered (any route).</summary>
        public int RequestCount { get; private set; }

        /// <summary>Optional log of "METHOD path -> status" lines.</summary>
        public Action<string> Log { get; set; }

        protected override void OnStarted()
        {
            this._router = new SignInRouter(this.Accounts, this.Tokens, () => this.BaseAddress);
        }

        protected override Task HandleAsync(HttpListenerContext context)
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
            return Task.CompletedTask;
        }
    }
}
