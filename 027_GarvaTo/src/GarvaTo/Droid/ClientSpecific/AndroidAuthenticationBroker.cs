/*
 * Runs a web sign-in inside AuthenticationView and turns the authenticator's events into one
 * awaited AuthenticationResult. AuthenticateAsync builds a fresh authenticator and task source,
 * wires the event handlers, starts the activity and waits; the task finishes only when a handler
 * calls SetResultAsync. Error messages are mapped to statuses. Plain completion is used unless a
 * native Facebook or Google sign-in is active, in which case the native events report success or
 * cancellation. SetResultAsync lets the first result win and logs any later one.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using Cirrious.CrossCore.Droid.Platform;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Droid.Views;
using Cirrious.CrossCore.Droid.Views;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AndroidAuthenticationBroker : IAuthenticationBroker
    {
        private readonly IClientDetails _clientDetails;
        private readonly IMvxAndroidCurrentTopActivity _topActivity;

        /// <summary>
        /// Recreated by each AuthenticateAsync call; the handlers read its Code and
        /// LastRecordedUri, and GetAuthenticator hands out the current instance.
        /// </summary>
        private AndroidAuthenticator _authenticator;
        /// <summary>
        /// Count of one, so SetResultAsync calls run one at a time and the completed check cannot
        /// interleave with another call's SetResult.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim _semaphore = new System.Threading.SemaphoreSlim(1);

        private TaskCompletionSource<AuthenticationResult> _taskCompletionSource;

        public event EventHandler<NativeSignInProvider> NativeSignInStarted;

        public AndroidAuthenticationBroker(IClientDetails clientDetails, IMvxAndroidCurrentTopActivity topActivity)
        {
            _clientDetails = clientDetails;
            _topActivity = topActivity;
        }

        public async Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl)
        {
            _taskCompletionSource = new TaskCompletionSource<AuthenticationResult>();

            _authenticator = new AndroidAuthenticator("null", null, new Uri(startUrl), new Uri(endurl))
            {
                Title = Strings.Translation.C_ApplicationName,
                AllowCancel = true,
                ShowUIErrors = false,
                UserAgent = _clientDetails.UserAgent,
                Context = _topActivity.Activity
            };

            _authenticator.Completed += OnAuthCompleted;
            _authenticator.Error += OnAuthError;
            _authenticator.NativeLoginCancelled += AuthenticatorNativeLoginCancelled;
            _authenticator.NativeLoginStarting += AuthenticatorNativeLoginStarting;
            _authenticator.NativeLoginCompleted += AuthenticatorNativeLoginCompleted;
            _authenticator.ClearCookiesBeforeLogin = true;

            // GetUI yields an intent for AuthenticationView, started from the current top
            // activity; the await below ends only once an event handler sets a result.
            _topActivity.Activity.StartActivity(_authenticator.GetUI(_topActivity.Activity, typeof(AuthenticationView)));
            return await _taskCompletionSource.Task;
        }

        public AndroidAuthenticator GetAuthenticator()
        {
            return _authenticator;
        }

        private void AuthenticatorNativeLoginStarting(object sender, NativeSignInProvider provider)
        {
            var handler = NativeSignInStarted;

            if (handler != null)
            {
                handler(this, provider);
            }
        }

        private void OnAuthError(object sender, Xamarin.Auth.AuthenticatorErrorEventArgs args)
        {
            ClientError clientError;
            // The message is parsed case-insensitively against ClientError names, so
            // "unsupportedscheme" matches UnsupportedScheme; matching names go through the first
            // switch.
            if (Enum.TryParse(args.Message, true, out clientError))
            {
                switch (clientError)
                {
                    case ClientError.UnsupportedScheme:
                        // An unsupported scheme other than garvato-auth is treated as the user
                        // leaving the flow; for garvato-auth, or when no URI was recorded, no
                        // result is set here.
                        if (_authenticator.LastRecordedUri != null && _authenticator.LastRecordedUri.Scheme != "garvato-auth")
                        {
                            SetResultAsync(new AuthenticationResult(AuthStatus.UserCanceled, string.Empty, null));
                        }

                        break;

                    default:
                        SetResultAsync(new AuthenticationResult(AuthStatus.WebError, string.Empty, args.Message));
                        break;
                }
            }
            else
            {
                // Messages that are not ClientError names map to fixed statuses; any other text
                // becomes UnknownError with the message kept as its error code.
                switch (args.Message)
                {
                    case "ssl_trust_failure":
                        SetResultAsync(new AuthenticationResult(AuthStatus.SslTrustFailure, string.Empty, null));
                        break;
                    case "access_denied":
                        SetResultAsync(new AuthenticationResult(AuthStatus.AccessDenied, string.Empty, null));
                        break;
                    case "invalid_age":
                        SetResultAsync(new AuthenticationResult(AuthStatus.InvalidAge, string.Empty, null));
                        break;
                    default:
                        SetResultAsync(new AuthenticationResult(AuthStatus.UnknownError, string.Empty, args.Message));
                        break;
                }
            }
        }

        private void OnAuthCompleted(object sender, Xamarin.Auth.AuthenticatorCompletedEventArgs args)
        {
            // During native Facebook or Google sign-in this event is ignored, and the native
            // completed or cancelled handler reports instead.
            if (!_authenticator.IsUsingFacebookNativeSignIn && !_authenticator.IsUsingNativeGoogleSignIn)
            {
                // A completion without authentication counts as the user cancelling.
                SetResultAsync(new AuthenticationResult(args.IsAuthenticated ? AuthStatus.Success : AuthStatus.UserCanceled, _authenticator.Code, string.Empty));
            }
        }

        private void AuthenticatorNativeLoginCompleted(object sender, EventArgs e)
        {
            SetResultAsync(new AuthenticationResult(AuthStatus.Success, _authenticator.Code, string.Empty));
        }

        private void AuthenticatorNativeLoginCancelled(object sender, EventArgs e)
        {
            SetResultAsync(new AuthenticationResult(AuthStatus.UserCanceled, _authenticator.Code, string.Empty));
        }

        private async void SetResultAsync(AuthenticationResult result)
        {
            await _semaphore.WaitAsync();

            try
            {
                // The first result wins: once the task is done, later results are only logged.
                if (_taskCompletionSource.Task.IsCompleted)
                {
                    Logger.Warning(this, "Task already completed");
                    return;
                }

                Logger.Info(this, "Authentication finished: {0} {1}", result.Status, result.ErrorCode);

                // The delay runs while the semaphore is held, so a second result arriving
                // meanwhile waits and then finds the task done.
                await Task.Delay(100);
                _taskCompletionSource.SetResult(result);
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
