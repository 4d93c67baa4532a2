// Stand-in for Xamarin.Auth's OAuth2Authenticator: builds the authorise URL; the redirect's properties (code or token)
// complete the flow.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class OAuth2Authenticator : WebRedirectAuthenticator
    {
        private readonly string _clientId;
        private readonly string _scope;
        private readonly Uri _authorizeUrl;
        private readonly Uri _accessTokenUrl;
        private readonly GetUsernameAsyncFunc _getUsernameAsync;

        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameAsync = null)
            : base(authorizeUrl, redirectUrl)
        {
            _clientId = clientId;
            _scope = scope;
            _authorizeUrl = authorizeUrl;
            _getUsernameAsync = getUsernameAsync;
        }

        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null)
            : this(clientId, scope, authorizeUrl, redirectUrl, getUsernameAsync)
        {
            _accessTokenUrl = accessTokenUrl;
        }

        public override Task<Uri> GetInitialUrlAsync()
        {
            var separator = string.IsNullOrEmpty(_authorizeUrl.Query) ? "?" : "&";
            var url = _authorizeUrl.AbsoluteUri + separator
                + "client_id=" + Uri.EscapeDataString(_clientId ?? string.Empty)
                + "&redirect_uri=" + Uri.EscapeDataString(RedirectUrl?.AbsoluteUri ?? string.Empty)
                + "&response_type=" + (_accessTokenUrl != null ? "code" : "token")
                + "&scope=" + Uri.EscapeDataString(_scope ?? string.Empty);
            return Task.FromResult(new Uri(url));
        }

        protected override void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            if (fragment.ContainsKey("access_token")) OnRetrievedAccountProperties(fragment);
            else if (query.ContainsKey("error")) OnError(query["error"]);
            else OnRetrievedAccountProperties(query);
        }

        protected virtual async void OnRetrievedAccountProperties(IDictionary<string, string> accountProperties)
        {
            string username = string.Empty;
            if (_getUsernameAsync != null) username = await _getUsernameAsync(accountProperties);
            OnSucceeded(username, accountProperties);
        }
    }
}
