/*
 * Opens a web billing page when a callback delivers a URL. JunotelCallback receives the URL, keeps
 * it in Url, and starts OperatorBillingView with the URL as the "webresponse" extra. That activity
 * reads the extra, logs it and loads it in a WebView with JavaScript enabled. Its
 * CallbackViewClient keeps every followed link inside the same WebView.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using SelraRio;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid
{
    // junotel JavaCallback
    public class EmptyClass
    {
        public class JunotelCallback : Java.Lang.Object, IOnCallbackURL
        {
            string _url;
            Context _context;

            public JunotelCallback(Context context)
            {
                this._context = context;
            }

            public void OnCallback(string url, string responsepoints)
            {
                // A null or empty URL is ignored, which leaves Url unchanged and starts no
                // activity.
                if (!string.IsNullOrEmpty(url))
                {
                    this.Url = url;
                    var webviewIntent = new Intent(_context, typeof(OperatorBillingView));
                    // This key must match the one that OperatorBillingView.OnCreate reads back.
                    webviewIntent.PutExtra("webresponse", url);
                    _context.StartActivity(webviewIntent);
                }
            }

            public string Url
            {
                get { return _url; }
                protected set { _url = value; }
            }
        }
    }

    // WebView window for Operator Billing (Telmevan)
    [Activity(Label = "junotele-payment-poc", Icon = "@drawable/icon_application")]
    public class OperatorBillingView : Activity
    {
        WebView webView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Recieve the URL link response from the previous Activity/Player
            string url = this.Intent.Extras.GetString("webresponse");
            Logger.Info(this, "web-view-activity", "Got Url: {0}", url);

            // Set our view from the webview_activity layout resource
            this.SetContentView(Resource.Layout.webview_activity);
            // The view is looked up after SetContentView, because before that FindViewById has no
            // layout to search.
            this.webView = FindViewById<WebView>(Resource.Id.FreeSubWebView);
            this.webView.SetWebViewClient(new CallbackViewClient());
            this.webView.Settings.JavaScriptEnabled = true;
            this.webView.LoadUrl(url);
        }
    }

    public class CallbackViewClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // Loading the URL here and returning true keeps navigation inside this WebView instead
            // of letting the system handle the link.
            view.LoadUrl(url);
            return true;
        }
    }
}
