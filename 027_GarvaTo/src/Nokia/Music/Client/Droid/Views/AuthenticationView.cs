using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Nokia.Music.Client.Droid.ClientSpecific;
using Nokia.Music.Features;
using Nokia.Music.Features.Utilities.Logging;
using Xamarin.Auth;

namespace Nokia.Music.Client.Droid.Views
{
    /// <summary>
    /// The sign-in page: the sign-in service's pages with a spinner while a page loads, in the
    /// authenticator's user agent.
    /// </summary>
    [Activity(Theme = "@style/Theme.GarvaTo.Authentication", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AuthenticationView : WebAuthenticatorActivity
    {
        private WebView _webView;
        private ProgressBar _progress;

        private AndroidAuthenticator AndroidAuthenticator
        {
            get { return Authenticator as AndroidAuthenticator; }
        }

        protected override WebView WebView
        {
            get { return _webView ?? (_webView = FindViewById<WebView>(Resource.Id.webView)); }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var authenticator = AndroidAuthenticator;
            if (authenticator != null)
            {
                if (!string.IsNullOrEmpty(authenticator.UserAgent))
                {
                    WebView.Settings.UserAgentString = authenticator.UserAgent;
                }
            }
        }


        protected override void OnSetContent()
        {
            SetContentView(Resource.Layout.webview_activity);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.actionbar);
            if (toolbar != null)
            {
                SetSupportActionBar(toolbar);
                SupportActionBar.Title = Authenticator != null ? Authenticator.Title : string.Empty;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            _progress = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            if (_progress != null)
            {
                _progress.Visibility = ViewStates.Invisible;
            }
        }

        protected override void BeginProgress(string message)
        {
            base.BeginProgress(message);
            if (_progress != null)
            {
                _progress.Visibility = ViewStates.Visible;
            }
        }

        protected override void EndProgress()
        {
            base.EndProgress();
            if (_progress != null)
            {
                _progress.Visibility = ViewStates.Invisible;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
