// Stand-in for Xamarin.Auth's WebAuthenticatorActivity (the app's variant: an AppCompat activity whose WebView and
// content a subclass may supply): shows the authenticator's pages and finishes when it completes or fails.
using System;
using Android.OS;
using Android.Webkit;

namespace Xamarin.Auth
{
    public class WebAuthenticatorActivity : Android.Support.V7.App.AppCompatActivity
    {
        private WebView _defaultWebView;

        protected WebAuthenticator Authenticator { get; private set; }

        protected virtual WebView WebView
        {
            get { return _defaultWebView ?? (_defaultWebView = new WebView(this)); }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Authenticator = Xamarin.Auth.Authenticator.Take(Intent?.GetStringExtra(Xamarin.Auth.Authenticator.StateKey)) as WebAuthenticator;
            OnSetContent();
            if (Authenticator == null)
            {
                Finish();
                return;
            }
            Authenticator.Completed += (s, e) => Finish();
            Authenticator.Error += (s, e) => EndProgress();
            WebView.Settings.JavaScriptEnabled = true;
            WebView.SetWebViewClient(new Client(this));
            BeginLoadingInitialUrl();
        }

        protected virtual void OnSetContent()
        {
            SetContentView(WebView);
        }

        private async void BeginLoadingInitialUrl()
        {
            try
            {
                if (Authenticator.ClearCookiesBeforeLogin) CookieManager.Instance.RemoveAllCookie();
                var url = await Authenticator.GetInitialUrlAsync();
                if (url != null) WebView.LoadUrl(url.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Authenticator.OnError(ex);
            }
        }

        protected virtual void BeginProgress(string message)
        {
        }

        protected virtual void EndProgress()
        {
        }

        public override void OnBackPressed()
        {
            if (Authenticator != null && Authenticator.AllowCancel) Authenticator.OnCancelled();
            Finish();
        }

        private sealed class Client : WebViewClient
        {
            private readonly WebAuthenticatorActivity _activity;

            public Client(WebAuthenticatorActivity activity)
            {
                _activity = activity;
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return false;
            }

            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return;
                _activity.BeginProgress(uri.Authority);
                _activity.Authenticator.OnPageLoading(uri);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return;
                _activity.EndProgress();
                _activity.Authenticator.OnPageLoaded(uri);
            }
        }
    }
}
