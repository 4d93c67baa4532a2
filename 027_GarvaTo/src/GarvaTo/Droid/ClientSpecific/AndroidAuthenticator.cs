using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using GarvaTo.Features;
using Xamarin.Auth;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Web sign-in: the authorize page is opened with a fresh state value, and the flow succeeds
    /// when the redirect comes back with that state and a code. A page may also hand sign-in over
    /// to a provider's own app (Facebook, Google); AuthenticationView then reports the outcome
    /// through the NativeLogin events.
    /// </summary>
    public sealed class AndroidAuthenticator : OAuth2Authenticator
    {
        /// <summary>
        /// Pages hand sign-in to a provider's own app by going to garvato-auth://facebook or
        /// garvato-auth://google.
        /// </summary>
        public const string NativeSignInScheme = "garvato-auth";

        private Uri _authorizeUrlCopy;
        private string _requestState;

        public AndroidAuthenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, GetUsernameAsyncFunc getUsernameCallback = null)
            : base(clientId, scope, authorizeUrl, redirectUrl, getUsernameCallback)
        {
            StoreAuthorizeUrl(authorizeUrl);
        }

        public event EventHandler<NativeSignInProvider> NativeLoginStarting;

        public event EventHandler NativeLoginCompleted;

        public event EventHandler NativeLoginCancelled;

        public string Code { get; private set; }

        public string UserAgent { get; set; }

        public Context Context { get; set; }

        /// <summary>
        /// The last address the sign-in page went to.
        /// </summary>
        public Uri LastRecordedUri { get; private set; }

        public bool IsUsingFacebookNativeSignIn { get; private set; }

        public bool IsUsingNativeGoogleSignIn { get; private set; }

        public override Task<Uri> GetInitialUrlAsync()
        {
            return Task.FromResult(new Uri(_authorizeUrlCopy.AbsoluteUri));
        }

        public override void OnPageLoading(Uri url)
        {
            LastRecordedUri = url;
            base.OnPageLoading(url);

            if (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps || IsRedirect(url))
            {
                return;
            }

            if (url.Scheme == NativeSignInScheme)
            {
                NativeSignInProvider provider;
                if (Enum.TryParse(url.Host, true, out provider))
                {
                    StartNativeLogin(provider);
                    return;
                }
            }

            OnError(ClientError.UnsupportedScheme.ToString());
        }

        /// <summary>
        /// The result of the provider's own sign-in: its code finishes the flow, anything else
        /// cancels it.
        /// </summary>
        public void ProcessActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            var code = data != null ? data.GetStringExtra("code") : null;
            if (resultCode == Android.App.Result.Ok && !string.IsNullOrEmpty(code))
            {
                CompleteNativeLogin(code);
            }
            else
            {
                CancelNativeLogin();
            }
        }

        private bool IsRedirect(Uri url)
        {
            return RedirectUrl != null && string.Equals(url.Scheme, RedirectUrl.Scheme, StringComparison.OrdinalIgnoreCase)
                && string.Equals(url.Host, RedirectUrl.Host, StringComparison.OrdinalIgnoreCase);
        }

        public void StartNativeLogin(NativeSignInProvider provider)
        {
            IsUsingFacebookNativeSignIn = provider == NativeSignInProvider.Facebook;
            IsUsingNativeGoogleSignIn = provider == NativeSignInProvider.Google;
            var handler = NativeLoginStarting;
            if (handler != null)
            {
                handler(this, provider);
            }
        }

        /// <summary>
        /// The provider's app signed the user in; the code it handed back finishes the flow.
        /// </summary>
        public void CompleteNativeLogin(string code)
        {
            Code = code;
            var handler = NativeLoginCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void CancelNativeLogin()
        {
            IsUsingFacebookNativeSignIn = false;
            IsUsingNativeGoogleSignIn = false;
            var handler = NativeLoginCancelled;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            string state;
            if (!query.TryGetValue("state", out state) || !string.Equals(state, _requestState, StringComparison.Ordinal))
            {
                OnError("invalid_state");
            }
            else if (query.ContainsKey("error"))
            {
                OnError(query["error"]);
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

        private void StoreAuthorizeUrl(Uri authorizeUri)
        {
            _requestState = Guid.NewGuid().ToString("N");
            _authorizeUrlCopy = new Uri(
                string.Format(
                    "{0}{1}state={2}&platform=android",
                    authorizeUri.OriginalString,
                    string.IsNullOrEmpty(authorizeUri.Query) ? "?" : "&",
                    _requestState),
                UriKind.Absolute);
        }
    }
}
