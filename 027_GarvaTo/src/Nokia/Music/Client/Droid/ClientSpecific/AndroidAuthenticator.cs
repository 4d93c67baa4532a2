/*
 * Extends Xamarin.Auth's OAuth2Authenticator. It adds a random state value and a platform flag to
 * the authorize URL. On redirect it checks that the same state came back and stores the
 * authorization code in Code instead of exchanging it for a token. The broker reads Code once
 * Completed fires.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public sealed class AndroidAuthenticator : OAuth2Authenticator
    {
        private Uri _authorizeUrlCopy;
        private string _requestState;

        public string Code { get; private set; }

        /// <summary>
        /// The user agent the sign-in page is loaded with.
        /// </summary>
        public string UserAgent { get; set; }

        public AndroidAuthenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameCallback = null) :
            base(clientId, scope, authorizeUrl, redirectUrl, getUsernameCallback)
        {
            StoreAuthorizeUrl(authorizeUrl);
        }

        public AndroidAuthenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameCallback = null) :
            base(clientId, clientSecret, scope, authorizeUrl, redirectUrl, accessTokenUrl, getUsernameCallback)
        {
            StoreAuthorizeUrl(authorizeUrl);
        }

        private void StoreAuthorizeUrl(Uri authorizeUri)
        {
            _requestState = Guid.NewGuid().ToString("N");
            _authorizeUrlCopy = new Uri(
                string.Format("{0}{1}state={2}&platform=android",
                    authorizeUri.OriginalString,
                    string.IsNullOrEmpty(authorizeUri.Query) ? "?" : "&",
                    _requestState),
                UriKind.Absolute);
        }

        public override Task<Uri> GetInitialUrlAsync()
        {
            return Task.FromResult(new Uri(_authorizeUrlCopy.AbsoluteUri));
        }

        protected override void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            string state;
            // A missing state, or one that differs under ordinal comparison, raises invalid_state
            // before any code is read; a matching state without a code raises no_code.
            if (!query.TryGetValue("state", out state) || !string.Equals(state, _requestState, StringComparison.Ordinal))
            {
                OnError("invalid_state");
            }
            else if (query.ContainsKey("code"))
            {
                Code = query["code"];
                OnRetrievedAccountProperties(query);
            }
            else
            {
                OnError("no_code");
            }
        }
    }
}
