using System;
using System.Collections.Generic;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Interface;
using Nokia.OPE.OpeLib.Sso;

namespace Nokia.Media.MusicClient.Models.Payment
{
    /// <summary>
    /// NoaSsoIntegration.
    /// </summary>
    public class NoaSsoIntegration : SsoIntegration
    {
        #region Fields

        /// <summary>
        /// These stay null when the parameterless constructor is used. In that case IsStale reports
        /// true and the other members cannot be used.
        /// </summary>
        private INoaInterface noaInterface;
        private INokiaAccountSettings nokiaAccountSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NoaSsoIntegration"/> class.
        /// </summary>
        public NoaSsoIntegration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoaSsoIntegration"/> class.
        /// </summary>
        /// <param name="noaInterface">The noa interface.</param>
        /// <param name="nokiaAccountSettings">The nokia account settings.</param>
        public NoaSsoIntegration(INoaInterface noaInterface, INokiaAccountSettings nokiaAccountSettings)
        {
            this.noaInterface = noaInterface;
            this.nokiaAccountSettings = nokiaAccountSettings;

            // The SSO data is seeded from any account that is already signed in, so it is filled
            // before the first sign-in event arrives.
            var acc = noaInterface.Account;
            if (acc != null)
            {
                this.UpdateSsoData(acc.AccountId, acc.UserName, acc.EmailAddress, acc.MobilePhoneNumber,
                    acc.EmailVerified, acc.MobileVerified, acc.TokenExpiry);
            }

            // The handler is never removed, so the NoA interface keeps this instance alive for as
            // long as it lives itself.
            noaInterface.SignInResponseEvent += this.SignInResponseEventHandler;
        }
        #endregion

        #region SsoIntegration overrides

        /// <summary>
        /// Creates the o authheader.
        /// </summary>
        /// <param name="requestUri">The request URI.</param>
        /// <param name="httpMethod">The HTTP method.</param>
        /// <param name="realm">The realm.</param>
        /// <param name="postValues">The post values.</param>
        /// <returns>A string object.</returns>
        public override string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm,
            KeyValuePair<string, string>[] postValues)
        {
            // The string method is mapped to the SDK enum. A verb other than POST, PUT, GET or
            // DELETE throws.
            return noaInterface.CreateOauthHeader(requestUri, this.GetHttpMethod(httpMethod), realm, true, postValues);
        }

        /// <summary>
        /// Creates the o authheader.
        /// </summary>
        /// <param name="requestUri">The request URI.</param>
        /// <param name="httpMethod">The HTTP method.</param>
        /// <param name="realm">The realm.</param>
        /// <param name="postValues">The post values.</param>
        /// <param name="consumerKey">The consumer key.</param>
        /// <param name="consumerSecret">The consumer secret.</param>
        /// <returns>A string.</returns>
        /// <exception cref="System.NotSupportedException">Always; this overload is not supported.</exception>
        public override string CreateOAuthHeader(Uri requestUri, string httpMethod, string realm,
            KeyValuePair<string, string>[] postValues, string consumerKey, string consumerSecret)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Determines whether [is manuals authentication time out] [the specified time out in milliseconds].
        /// </summary>
        /// <param name="timeOutInMilliseconds">The manual timeout.</param>
        /// <returns>A bool.</returns>
        public override bool IsManualAuthenticationTimeout(long? timeOutInMilliseconds)
        {
            // With no account, manual authentication always counts as timed out. The default
            // timeout is 900000 ms, which is 15 minutes.
            return this.EnsureValidAuthenticatedSession(() =>
            {
                var account = noaInterface.Account;
                if (account == null)
                {
                    return true;
                }

                var timeoutMilliseconds = timeOutInMilliseconds.HasValue ? timeOutInMilliseconds.Value : 900000;
                // Elapsed time is measured on the server's UTC clock, so a wrong device clock does
                // not affect the result.
                var timeElapsed = new TimeSpan(noaInterface.ServerUtcTime.Ticks -
                                               noaInterface.LastManualSignInTimestamp().Ticks);
                return timeElapsed.TotalMilliseconds > timeoutMilliseconds;
            });
        }

        /// <summary>
        /// Determines whether this instance is signed in.
        /// </summary>
        /// <returns>Bool specifying is the user signed in.</returns>
        public override bool IsSignedIn()
        {
            return this.EnsureValidAuthenticatedSession(() => noaInterface.IsSignedIn());
        }

        /// <summary>
        /// Determines whether this instance is stale.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is stale; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsStale()
        {
            // Only the parameterless constructor leaves noaInterface null.
            return this.noaInterface == null;
        }

        /// <summary>
        /// Signs via the launchUI.
        /// </summary>
        public override void ReAuth()
        {
            // A signed-in user is taken to the account settings screen, and anyone else gets the
            // interactive sign-in.
            this.EnsureValidAuthenticatedSession(() =>
            {
                if (noaInterface.IsSignedIn())
                {
                    noaInterface.LaunchUI(NoAUIType.UIAccountMgmt);
                }
                else
                {
                    noaInterface.SignIn(false);
                }
            });
        }

        /// <summary>
        /// Retrieves the terms and policy urls.
        /// </summary>
        /// <param name="country"> The country. </param>
        /// <param name="language"> The language. </param>
        public override void RetrieveTermsAndPolicyUrls(string country, string language)
        {
            // The handler removes itself in OnRetrieveNokiaUrlsResponseEvent, so each call gets
            // exactly one response.
            this.noaInterface.RetrieveNokiaUrlsResponseEvent += this.OnRetrieveNokiaUrlsResponseEvent;
            this.noaInterface.RetrieveNokiaUrls(country, language, URLFormat.URLText);
        }

        /// <summary>
        /// Signs the specified is re authentication.
        /// </summary>
        public override void SignIn()
        {
            noaInterface.SignIn(false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Ensures the valid authenticated session.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="action">The action.</param>
        /// <returns>An generic type.</returns>
        private T EnsureValidAuthenticatedSession<T>(Func<T> action)
        {
            // When the session is invalid, a silent sign-in is started before the action runs. The
            // action is not held back until that sign-in finishes.
            if (!this.IsValidSession())
            {
                // Re-sign in without UI.
                this.noaInterface.SignIn(true);
            }

            return action.Invoke();
        }

        /// <summary>
        /// Ensures the valid authenticated session.
        /// </summary>
        /// <param name="action">The action.</param>
        private void EnsureValidAuthenticatedSession(Action action)
        {
            if (!this.IsValidSession())
            {
                // Re-sign in without UI.
                noaInterface.SignIn(true);
            }

            action.Invoke();
        }

        /// <summary>
        /// Gets the HTTP method.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <returns>A HttpMethod object.</returns>
        /// <exception cref="System.Exception">Unexpected method to cast:  + method.</exception>
        private HttpMethod GetHttpMethod(string method)
        {
            // ToUpper uses the current culture, and a null method throws NullReferenceException.
            switch (method.ToUpper())
            {
                case "POST":
                    return HttpMethod.HttpOAuthPost;
                case "PUT":
                    return HttpMethod.HttpOAuthPut;
                case "GET":
                    return HttpMethod.HttpOAuthGet;
                case "DELETE":
                    return HttpMethod.HttpOAuthDelete;
                default:
                    throw new Exception("Unexpected method to cast: " + method);
            }
        }

        /// <summary>
        /// Determines whether this instance is valid session.
        /// </summary>
        /// <returns>A bool.</returns>
        private bool IsValidSession()
        {
            try
            {
                // This call serves only as a probe. InvalidOperationException means the SDK has
                // not been initialised, so it is initialised here and the session is still
                // reported as invalid.
                this.noaInterface.LastManualSignInTimestamp();
            }
            catch (InvalidOperationException)
            {
                // The settings value is turned into an enum member by adding the prefix, for
                // example an Environment of "Production" maps to ServerProduction.
                var noaServerUrl = EnumExtensions.Parse<ServerUrl>("Server" + this.nokiaAccountSettings.Environment);
                this.noaInterface.Initialize(
                    this.nokiaAccountSettings.ConsumerKey,
                    this.nokiaAccountSettings.ConsumerSecret,
                    noaServerUrl,
                    this.nokiaAccountSettings.NoaServiceId,
                    new Dictionary<string, string>());

                return false;
            }
            catch (Nokia.Dormevo.Sdk.Interface.DormeVoInvalidAuthenticationSessionException)
            {
                return false;
            }

            return true;
        }

        private void OnRetrieveNokiaUrlsResponseEvent(ErrorStatus status, NokiaUrls tosUrls)
        {
            // The handler is removed first so that it runs once per RetrieveTermsAndPolicyUrls
            // call.
            this.noaInterface.RetrieveNokiaUrlsResponseEvent -= this.OnRetrieveNokiaUrlsResponseEvent;
            // The status and the URLs from the response are ignored, and fixed URLs are always
            // used.
            this.PrivacyPolicyUrl = "http://www.vendor.example/mmo-privacypolicy";
            this.TermsOfServiceUrl = "http://www.vendor.example/mmo-serviceterms";

            this.OnUrlsRetrieved();
        }

        /// <summary>
        /// Signs in the response event handler.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="account">The account.</param>
        private void SignInResponseEventHandler(ErrorStatus status, IAccount account)
        {
            // Sign-in responses that are not a success are ignored, and the existing SSO data
            // stays as it is.
            if (status == ErrorStatus.E_OK)
            {
                this.UpdateSsoData(account.AccountId, account.UserName, account.EmailAddress,
                            account.MobilePhoneNumber, account.EmailVerified, account.MobileVerified, account.TokenExpiry);
                this.OnSignIn();
            }
        }

        /// <summary>
        /// Updates the sso data.
        /// </summary>
        /// <param name="userid">The userid.</param>
        /// <param name="username">The username.</param>
        /// <param name="email">The email.</param>
        /// <param name="mobile">The mobile.</param>
        /// <param name="emailverified">The emailverified.</param>
        /// <param name="mobileverified">The mobileverified.</param>
        /// <param name="tokenexpiry">The tokenexpiry.</param>
        private void UpdateSsoData(string userid, string username, string email, string mobile, string emailverified, string mobileverified, DateTime tokenexpiry)
        {
            this.UserId = userid;
            this.UserName = username;
            this.Email = email;
            this.Mobile = mobile;

            // A flag that is missing or cannot be parsed counts as not verified.
            bool emailVerified;
            this.EmailVerified = bool.TryParse(emailverified, out emailVerified) ? emailVerified : false;
            bool mobileVerified;
            this.MobileVerified = bool.TryParse(mobileverified, out mobileVerified) ? mobileVerified : false;
            this.TokenExpiry = tokenexpiry;
        }

        #endregion
    }
}
