// Stand-in for the music service: the HTTP listener on 127.0.0.1 that tests start in-process.
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using LocalHttp;

namespace MusicService
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers every request path the music client builds. Start(0) picks
    /// a free port; BaseAddress is then the value to give the clients' base address setting.
    /// </summary>
    public sealed class MusicServiceHost : LocalHttpHost
    {
        /// <summary>
        /// The header every answer of the service carries.
        /// </summary>
        public const string ServiceHeaderName = "X-GarvaTo-Api";

        private ServiceRouter _router;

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

        protected override void OnStarted()
        {
            this._router = new ServiceRouter(Catalogue.Load(() => this.BaseAddress));
        }

        /// <summary>
        /// Raised for each request answered: "METHOD /path?query -> status" (what the stand-in received).
        /// </summary>
        public event Action<string> RequestAnswered;

        protected override async Task HandleAsync(HttpListenerContext context)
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
