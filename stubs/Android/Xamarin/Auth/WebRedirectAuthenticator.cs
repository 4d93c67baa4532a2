// Stand-in for Xamarin.Auth's WebRedirectAuthenticator: the flow ends when the web view reaches the redirect URL.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public class WebRedirectAuthenticator : WebAuthenticator
    {
        private readonly Uri _initialUrl;
        private readonly Uri _redirectUrl;

        public WebRedirectAuthenticator(Uri initialUrl, Uri redirectUrl)
        {
            _initialUrl = initialUrl;
            _redirectUrl = redirectUrl;
        }

        protected Uri RedirectUrl
        {
            get { return _redirectUrl; }
        }

        public override Task<Uri> GetInitialUrlAsync()
        {
            return Task.FromResult(_initialUrl);
        }

        public override void OnPageLoading(Uri url)
        {
            base.OnPageLoading(url);
        }

        protected override void OnPageEncountered(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            if (IsRedirect(url)) OnRedirectPageLoaded(url, query, fragment);
        }

        private bool IsRedirect(Uri url)
        {
            if (_redirectUrl == null) return false;
            return string.Equals(url.Scheme, _redirectUrl.Scheme, StringComparison.OrdinalIgnoreCase)
                && string.Equals(url.Host, _redirectUrl.Host, StringComparison.OrdinalIgnoreCase)
                && url.AbsolutePath.TrimEnd('/') == _redirectUrl.AbsolutePath.TrimEnd('/');
        }

        protected virtual void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            var all = new Dictionary<string, string>(query);
            foreach (var pair in fragment) all[pair.Key] = pair.Value;
            OnSucceeded(string.Empty, all);
        }
    }
}
