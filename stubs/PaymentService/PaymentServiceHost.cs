// Stand-in for the payment service: the HTTP listener on 127.0.0.1 that tests start in-process.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;

namespace PaymentService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers the requests the payment libraries build. Start(0) picks a
    /// free port; BaseAddress is the value for the libraries' service address settings.
    /// Payments are never taken: authorisations and purchases are refused unless the embedding
    /// code (a test) sets <see cref="AuthorizesPayments"/>.
    /// </summary>
    public sealed class PaymentServiceHost : LocalHttpHost
    {
        private PaymentRouter _router;

        public PaymentServiceHost()
        {
            this.Accounts = new AccountStore();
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

        protected override void OnStarted()
        {
            this._router = new PaymentRouter(this, CardRules.Load());
        }

        protected override async Task HandleAsync(HttpListenerContext context)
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
