using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;
using Xunit;

namespace SignIn.Tests
{
    /// <summary>Asking the phone SDK (NoaInterface) for the terms and privacy addresses while the service fails.</summary>
    public class TermsAddressFailureTests
    {
        [Fact]
        public void FailureWithAPlainErrorPageIsReportedAsAnError()
        {
            using (var session = new SignInSession())
            using (var unavailable = new UnavailablePage())
            {
                // A service behind a proxy that answers every request with its own error page, not an error document.
                unavailable.Start();
                Environment.SetEnvironmentVariable("NOA_SERVER_URL", unavailable.BaseAddress);
                session.Restart();
                ErrorStatus? status = null;
                NokiaUrls urls = null;
                session.Noa.RetrieveNokiaUrlsResponseEvent += (answer, answerUrls) =>
                {
                    status = answer;
                    urls = answerUrls;
                };

                session.Noa.RetrieveNokiaUrls("GB", "en", URLFormat.URLHtml);
                SignInSession.Pump(() => status.HasValue);

                Assert.Equal(ErrorStatus.E_UNKNOWN_ERROR, status);
                Assert.Null(urls);
            }
        }

        /// <summary>Answers every request with 503 and an HTML page.</summary>
        private sealed class UnavailablePage : LocalHttpHost
        {
            protected override Task HandleAsync(HttpListenerContext context)
            {
                byte[] body = Encoding.UTF8.GetBytes("<html><body><h1>503 Service Unavailable</h1></body></html>");
                context.Response.StatusCode = 503;
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                return Task.CompletedTask;
            }
        }
    }
}
