/*
 * Runs an OAuth sign-in in a web activity and turns its outcome into one awaited
 * AuthenticationResult. AuthenticateAsync builds an AndroidAuthenticator for the start and end
 * URLs and subscribes to its Completed and Error events. It then launches the authenticator's UI
 * through the static Context stored by SetContext and awaits a TaskCompletionSource. Both event
 * handlers map the outcome to an AuthStatus and call SetResult, which completes that source at
 * most once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using Nokia.Music.Client.Droid.Views;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Strings;
using Xamarin.Auth;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public sealed class AndroidAuthenticationBroker : IAuthenticationBroker
    {
        /// <summary>
        /// Shared by all instances; SetContext must run before AuthenticateAsync, which starts the
        /// activity from this context.
        /// </summary>
        private static Context _context;
        /// <summary>
        /// Serialises SetResult calls so two near-simultaneous outcomes cannot both try to complete
        /// the task.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        private readonly IClientDetails _clientDetails;
        private AndroidAuthenticator _authenticator;
        private TaskCompletionSource<AuthenticationResult> _taskCompletionSource;

        public AndroidAuthenticationBroker(IClientDetails clientDetails)
        {
            _clientDetails = clientDetails;
        }

        public async Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl)
        {
            // A fresh source per call; the handlers complete whichever source this field holds
            // when they run.
            _taskCompletionSource = new TaskCompletionSource<AuthenticationResult>();

            _authenticator = new AndroidAuthenticator(
                "null",
                null,
                new Uri(startUrl),
                new Uri(endurl))
            {
                Title = Translation.C_ApplicationName,
                AllowCancel = true,
                ShowUIErrors = false,
                UserAgent = _clientDetails.UserAgent
            };

            _authenticator.Completed += OnAuthCompleted;
            _authenticator.Error += OnAuthError;

            // GetUI returns an intent for AuthenticationView; the awaited task below completes
            // only when an event handler calls SetResult.
            _context.StartActivity(_authenticator.GetUI(_context, typeof(AuthenticationView)));

            return await _taskCompletionSource.Task;
        }

        public static void SetContext(Context context)
        {
            _context = context;
        }

        private void OnAuthError(object sender, AuthenticatorErrorEventArgs args)
        {
            var error = ClientError.Unknown;
            // A message that parses, ignoring case, as a ClientError name becomes NoInternet,
            // keeping the raw message as the error; UnsupportedScheme sets no result here.
            if (Enum.TryParse(args.Message, true, out error))
            {
                if (error != ClientError.UnsupportedScheme)
                {
                    SetResult(new AuthenticationResult(AuthStatus.NoInternet, string.Empty, args.Message));
                }
            }
            else if (args.Message == "ssl_trust_failure")
            {
                SetResult(new AuthenticationResult(AuthStatus.NotTrustedServer, string.Empty, null));
            }
            else if (args.Message == "access_denied")
            {
                // User clicked deny.
                SetResult(new AuthenticationResult(AuthStatus.UserNotAuthorised, string.Empty, null));
            }
            else if (args.Message == "invalid_age")
            {
                // User is not old enough.
                SetResult(new AuthenticationResult(AuthStatus.UserIsNotOldEnough, string.Empty, null));
            }
            else
            {
                SetResult(new AuthenticationResult(AuthStatus.OtherError, string.Empty, args.Message));
            }
        }

        private void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs args)
        {
            // Code is the value AndroidAuthenticator read from the redirect query.
            SetResult(new AuthenticationResult(args.IsAuthenticated ? AuthStatus.Success : AuthStatus.UserNotAuthenticated, _authenticator.Code, string.Empty));
        }

        private async void SetResult(AuthenticationResult result)
        {
            await _semaphore.WaitAsync();
            try
            {
                // Only the first outcome wins: a later one, such as an Error arriving after
                // Completed, waits on the semaphore, then finds the task done and only logs a
                // warning.
                if (_taskCompletionSource.Task.IsCompleted)
                {
                    Logger.Warning(this, "Task already completed");
                    return;
                }

                // workaround for bug in Xamarin.Auth - the intent will close
                // itself after this method has completed, so we give it time to
                // actually close before returning.
                Logger.Info(this, "Authentication finished: {0} {1}", result.Status, result.Error);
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
