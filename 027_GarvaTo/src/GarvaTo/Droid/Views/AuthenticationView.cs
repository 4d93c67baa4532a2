using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Features.Utilities.Logging;
using Xamarin.Auth;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// The sign-in page. It shows the sign-in service's pages with a spinner while a page loads;
    /// when a page hands sign-in to Facebook's or Google's own app, that app is opened, and its
    /// result comes back to the authenticator. Without the provider's app the native sign-in is
    /// cancelled and the web page stays.
    /// </summary>
    [Activity(Theme = "@style/Theme.GarvaTo.Authentication", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AuthenticationView : WebAuthenticatorActivity
    {
        public const int NativeSignInRequestCode = 9001;

        private static readonly string[] ProviderPackages = { "com.facebook.katana", "com.google.android.gms" };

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

                authenticator.NativeLoginStarting += OnNativeLoginStarting;
            }
        }

        protected override void OnDestroy()
        {
            var authenticator = AndroidAuthenticator;
            if (authenticator != null)
            {
                authenticator.NativeLoginStarting -= OnNativeLoginStarting;
            }

            base.OnDestroy();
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

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == NativeSignInRequestCode && AndroidAuthenticator != null)
            {
                AndroidAuthenticator.ProcessActivityResult(requestCode, resultCode, data);
            }
        }

        private void OnNativeLoginStarting(object sender, NativeSignInProvider provider)
        {
            var intent = new Intent("com.garvato.droid.NATIVE_SIGN_IN");
            intent.SetPackage(ProviderPackages[(int)provider]);
            if (PackageManager.ResolveActivity(intent, 0) == null)
            {
                Logger.Info(this, "{0} sign-in is not available on this device", provider);
                AndroidAuthenticator.CancelNativeLogin();
                return;
            }

            StartActivityForResult(intent, NativeSignInRequestCode);
        }
    }
}
