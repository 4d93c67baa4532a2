using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LocalHttp;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;
using Xunit;

namespace SignIn.Tests
{
    /// <summary>Sign-in through the phone SDK's entry point (NoaInterface) against the service stand-in.</summary>
    public class PhoneSignInTests
    {
        [Fact]
        public void RightPasswordGivesASignedInSession()
        {
            using (var session = new SignInSession())
            {
                Assert.Equal(ErrorStatus.E_OK, session.SignIn(SignInSession.Password));

                Assert.Equal("acc-1", session.Account.AccountId);
                Assert.False(string.IsNullOrEmpty(session.Account.Token));
                Assert.True(session.Noa.IsSignedIn());
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (var session = new SignInSession())
            {
                Assert.Equal(ErrorStatus.E_NOT_AUTHORIZED, session.SignIn("wrong password"));

                Assert.Null(session.Account);
                Assert.False(session.Noa.IsSignedIn());
            }
        }

        [Fact]
        public void UnknownClientSecretIsRefused()
        {
            using (var session = new SignInSession(clientSecret: "not-the-secret"))
            {
                Assert.Equal(ErrorStatus.E_NOT_SIGNED_IN, session.SignIn(SignInSession.Password));
                Assert.False(session.Noa.IsSignedIn());
            }
        }

        [Fact]
        public void StoredTokenIsReusedAfterRestart()
        {
            using (var session = new SignInSession())
            {
                session.SignIn(SignInSession.Password);
                string token = session.Account.Token;

                // Without the service: the session comes from the stores alone.
                session.Service.Stop();
                session.Restart();
                session.Noa.SignIn(false);
                SignInSession.Pump(() => session.SignIns.Count == 2);

                Assert.Equal(ErrorStatus.E_OK, session.SignIns[1]);
                Assert.Equal(token, session.Account.Token);
                Assert.True(session.Noa.IsSignedIn());
            }
        }

        [Fact]
        public void SignOutForgetsTheStoredSession()
        {
            using (var session = new SignInSession())
            {
                session.SignIn(SignInSession.Password);
                ErrorStatus? signedOut = null;
                session.Noa.SignOutResponseEvent += status => signedOut = status;

                session.Noa.SignOut();
                SignInSession.Pump(() => signedOut.HasValue);
                session.Restart();
                session.Noa.SignIn(false);
                SignInSession.Pump(() => session.SignIns.Count == 2);

                Assert.Equal(ErrorStatus.E_OK, signedOut);
                Assert.Equal(ErrorStatus.E_NOT_SIGNED_IN, session.SignIns[1]);
                Assert.False(session.Noa.IsSignedIn());
            }
        }

        [Fact]
        public void TokenNearExpiryIsRefreshed()
        {
            // Tokens living 10 minutes are inside the SDK's 15-minute refresh margin.
            using (var session = new SignInSession(tokenTtlSeconds: 600))
            {
                // The token is taken as the sign-in answers: the refresh may run before SignIn returns, and the account is live.
                string first = null;
                session.Noa.SignInResponseEvent += (status, account) => first = first ?? account.Token;
                session.SignIn(SignInSession.Password);

                SignInSession.Pump(() => session.TokenStates.Count > 0);

                Assert.Equal(TokenState.Updated, session.TokenStates[0]);
                Assert.NotEqual(first, session.Noa.Account.Token);
            }
        }

        [Fact]
        public void StoredTokenTheServiceRefusesEndsTheSession()
        {
            using (var session = new SignInSession())
            {
                session.SignIn(SignInSession.Password);

                // A service with another token key knows none of the stored tokens.
                session.Service.Dispose();
                using (var other = SignInSession.StartService(86400, "another-key"))
                {
                    Environment.SetEnvironmentVariable("NOA_SERVER_URL", other.BaseAddress);
                    session.Restart();
                    session.Noa.SignIn(true);
                    SignInSession.Pump(() => session.SignIns.Count > 1);

                    Assert.Equal(ErrorStatus.E_NOT_SIGNED_IN, session.SignIns[1]);
                    Assert.False(session.Noa.IsSignedIn());
                }
            }
        }

        [Fact]
        public void InitializeRetriedAfterAnEmptyServiceNameSignsIn()
        {
            using (var session = new SignInSession())
            {
                session.Noa.Close();
                INoaInterface noa = new NoaInterface();
                Assert.Throws<ArgumentException>(() => noa.Initialize(SignInSession.ClientKey, SignInSession.ClientSecret, ServerUrl.ServerStaging, string.Empty, new Dictionary<string, string>()));
                noa.Initialize(SignInSession.ClientKey, SignInSession.ClientSecret, ServerUrl.ServerStaging, "signin-tests-service", new Dictionary<string, string>());
                ErrorStatus? status = null;
                noa.SignInResponseEvent += (answer, account) => status = answer;

                try
                {
                    noa.SignInWithCredentialsTestOnly("tester", SignInSession.Password);
                    SignInSession.Pump(() => status.HasValue);
                }
                finally
                {
                    noa.Close();
                }

                Assert.Equal(ErrorStatus.E_OK, status);
            }
        }

        [Fact]
        public void ServiceDownIsReportedAsAFailedSignIn()
        {
            using (var session = new SignInSession())
            {
                session.Service.Stop();

                ErrorStatus status = session.SignIn(SignInSession.Password);

                // No answer at all (connection refused) is an unknown error, as on the phone.
                Assert.Equal(ErrorStatus.E_UNKNOWN_ERROR, status);
                Assert.Null(session.Account);
            }
        }

        [Fact]
        public void TermsAddressesAnsweredWithAPlainErrorPageAreReportedAsAnError()
        {
            // A service behind a proxy that answers every request with its own error page, not an error document.
            NokiaUrls urls;
            Assert.Equal(ErrorStatus.E_UNKNOWN_ERROR, RetrieveTermsAddressesFrom(new UnavailablePage(), out urls));
            Assert.Null(urls);
        }

        [Fact]
        public void TermsAddressesAnsweredWithACacheLifetimeAmongOtherDirectivesAreRead()
        {
            NokiaUrls urls;
            Assert.Equal(ErrorStatus.E_OK, RetrieveTermsAddressesFrom(new CachedServicePage(), out urls));
            Assert.NotNull(urls);
        }

        /// <summary>Asks the SDK for the terms addresses from the given page, started as its server.</summary>
        private static ErrorStatus RetrieveTermsAddressesFrom(LocalHttpHost page, out NokiaUrls urls)
        {
            using (var session = new SignInSession())
            using (page)
            {
                page.Start();
                Environment.SetEnvironmentVariable("NOA_SERVER_URL", page.BaseAddress);
                session.Restart();
                ErrorStatus? status = null;
                NokiaUrls answered = null;
                session.Noa.RetrieveNokiaUrlsResponseEvent += (answer, answerUrls) =>
                {
                    status = answer;
                    answered = answerUrls;
                };

                session.Noa.RetrieveNokiaUrls("GB", "en", URLFormat.URLHtml);
                SignInSession.Pump(() => status.HasValue);
                urls = answered;
                return status.Value;
            }
        }

        [Fact]
        public void TombstonedPasswordsAreEncryptedApartAndReadBack()
        {
            // The sign-in pages keep their form in the page state with only the passwords encrypted.
            var first = new Nokia.Noa.Sdk.UI.ViewModel { SignInNormalPassword = SignInSession.Password };
            var second = new Nokia.Noa.Sdk.UI.ViewModel { SignInNormalPassword = SignInSession.Password };
            var restored = new Nokia.Noa.Sdk.UI.ViewModel { SignInNormalPasswordEncrypted = first.SignInNormalPasswordEncrypted };

            Assert.NotEqual(first.SignInNormalPasswordEncrypted, second.SignInNormalPasswordEncrypted);
            Assert.Equal(SignInSession.Password, restored.SignInNormalPassword);
        }

        /// <summary>Answers every request with the service's terms addresses, cacheable for 5 minutes by this client only.</summary>
        private sealed class CachedServicePage : LocalHttpHost
        {
            protected override Task HandleAsync(HttpListenerContext context)
            {
                byte[] body = Encoding.UTF8.GetBytes(SignInService.Replies.Service(this.BaseAddress, "signin-tests-service", "en", "GB", "html"));
                context.Response.ContentType = "application/xml; charset=utf-8";
                context.Response.Headers["Cache-Control"] = "max-age=300, private";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                return Task.CompletedTask;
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
