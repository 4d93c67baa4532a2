/*
 * Coordinates sign-in, sign-out and user confirmation around the shared ClientSession.Account.
 * Each entry point first reloads the account from current-user storage and refreshes device and
 * profile info, then either answers at once from cached state or hands off to SignInController.
 * Silent sign-in tries the stored refresh token and, depending on the error and whether UI is
 * allowed, falls back to the interactive UI or reports NotSignedIn. Results are
 * Task<NoaErrorPrivate> values completed by continuations rather than awaited here.
 */
using Nokia.Noa.Sdk.Utilities;
using System.Threading.Tasks;
using Windows.Networking.Connectivity;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Common;

namespace Nokia.Noa.Sdk.Core
{
    internal class Authenticator
    {
        /// <summary>
        /// Completion source of the silent sign-in in progress; cleared at the start of SignIn and
        /// ConfirmUser, set in TrySignInSilently, and completed by the parameterless
        /// ShowSignInUiAsync.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInCompletionTask;

        internal Task<NoaErrorPrivate> SignIn(bool allowUiLaunch, bool invalidateToken)
        {
            ResetSignInCompletionTask();

            try
            {
                // Storage read failures arrive as NoaInternalException and are returned as the
                // task's error instead of being thrown.
                UpdateSessionFromStore();
            }
            catch(NoaInternalException e)
            {
                return Task.FromResult<NoaErrorPrivate>(e.Error);
            }

            UpdateUserProfileAndDeviceInfoUpdateStatus();

            var connectionProfile = NetworkInformation.GetInternetConnectionProfile();

            // Without invalidation, a valid token plus user info returns Ok with no network call,
            // and a missing connection returns NetworkUnavailable before any attempt.
            if ( invalidateToken == false )
            {
                if (IsSessionStillValid() && ClientSession.Account.UserInfo != null)
                {
                    return Task.FromResult<NoaErrorPrivate>(NoaErrorPrivate.Ok);
                }
                else if (connectionProfile == null)
                {
                    return Task.FromResult<NoaErrorPrivate>(NoaErrorPrivate.NetworkUnavailable);
                }
                else if (ClientSession.Account == null)
                {
                    // With no stored account and UI allowed, goes straight to the interactive UI;
                    // without UI it falls through, and TrySignInSilently then reports NotSignedIn.
                    if (allowUiLaunch)
                      return new SignInController(allowLaunchUI:false).SignInExplicitly();
                }
            }

            // Reached when invalidateToken is true or no branch above returned; the network check
            // repeats because the invalidation path skips the earlier one.
            if (connectionProfile == null)
            {
                return Task.FromResult<NoaErrorPrivate>(NoaErrorPrivate.NetworkUnavailable);
            }
            else
            {
                return TrySignInSilently(allowUiLaunch);
            }
        }

        internal bool SignOut()
        {
            var signOutController = new SignOutController();
            // The in-memory account is cleared only if deleting the stored account succeeds, so a
            // failed delete leaves the session as it was.
            var result = signOutController.SignOut();
            if(result)
            {
                ClientSession.Account = null;
            }
            return (result);
        }

        private void UpdateSessionFromStore()
        {
            var storage = new StorageHandler(NoaStorageType.CurrentUser);
            // Replaces the in-memory account with whatever the store holds, so the checks that
            // follow see the stored state.
            ClientSession.Account = storage.Read<Account>(ClientConfiguration.NoaStoreName, true, true);
        }

        private bool IsSessionStillValid()
        {
            // Any null along the chain yields false rather than throwing, so callers may
            // dereference Account after a true result.
            return (ClientSession.Account != null && ClientSession.Account.TokenInfo != null && ClientSession.Account.IsValid()); 
        }

        private void ResetSignInCompletionTask()
        {
            _signInCompletionTask = null;
        }

        private Task<NoaErrorPrivate> TrySignInSilently(bool canLaunchUi)
        {
            // A local reference is captured so the continuation completes this call's source even
            // if a later SignIn resets the field.
            var completion = new TaskCompletionSource<NoaErrorPrivate>();
            _signInCompletionTask = completion;

            if (ClientSession.Account != null && ClientSession.Account.TokenInfo != null)
            {
                var signInController = new SignInController(canLaunchUi);
                 var authData = new AuthenticationData();
                if (ClientSession.Account.UserInfo != null)
                {
                    authData.EmailOrUserName = ClientSession.Account.UserInfo.SignedInUserName;
                }
                var task = signInController.SignInImplicitly(authData, ClientSession.Account.TokenInfo.OAuth20RefreshToken);


                task.ContinueWith((signInTask) =>
                {
                    // Network errors, Ok and the two terms outcomes pass straight through, as do
                    // disk and IO errors; any other refresh failure falls back to the UI when
                    // allowed, otherwise NotSignedIn.
                    if (!NoaUtility.IsErrorInNetwork(signInTask.Result) 
                        && signInTask.Result != NoaErrorPrivate.Ok 
                        && signInTask.Result != NoaErrorPrivate.TermsNotAccepted 
                        && signInTask.Result != NoaErrorPrivate.TermsUpdateCancelled)
                    {
                        if (signInTask.Result == NoaErrorPrivate.DiskAccessDenied || signInTask.Result == NoaErrorPrivate.InsufficientDiskSpace || signInTask.Result == NoaErrorPrivate.GenericIOError)
                        {
                            completion.SetResult(signInTask.Result);
                        }
                        else if (canLaunchUi)
                        {
                            // The UI path completes this call's completion source later through
                            // ShowSignInUiAsync.
                            ShowSignInUiAsync(completion);
                        }
                        else
                        {
                            completion.SetResult(NoaErrorPrivate.NotSignedIn);
                        }
                    }
                    else
                    {
                        completion.SetResult(signInTask.Result);
                    }
                });
            }
            else if (canLaunchUi)
            {
                // No token info is stored, so silent sign-in is not tried; the parameterless
                // overload completes the source just stored in the field.
                ShowSignInUiAsync();
            }
            else
            {
                _signInCompletionTask.SetResult(NoaErrorPrivate.NotSignedIn);
            }
            return _signInCompletionTask.Task;
        }

        private void ShowSignInUiAsync()
        {
            ShowSignInUiAsync(_signInCompletionTask);
        }

        private void ShowSignInUiAsync(TaskCompletionSource<NoaErrorPrivate> completion)
        {
            var signInController = new SignInController();
            var task = signInController.SignInExplicitly();

            task.ContinueWith((signintask) =>
                {
                    completion.SetResult(signintask.Result);
                });
        }

        internal void UpdateUserProfileAndDeviceInfoUpdateStatus()
        {
            // Only with a valid session: device info is pushed on each call, and the profile is
            // fetched only when not yet cached on the account.
            if (IsSessionStillValid())
            {
                var signInController = new SignInController();
                signInController.UpdateDeviceInformation();
                if (ClientSession.Account.ProfileInfoPrivate == null)
                {
                    signInController.UpdateProfileFromNoA();
                }
            }
        }

        internal Task<NoaErrorPrivate> SignIn(string emailOrUserName, string password)
        {
            if(!string.IsNullOrEmpty(emailOrUserName) && !string.IsNullOrEmpty(password))
            {
                var authData = new AuthenticationData();
                authData.EmailOrUserName = emailOrUserName;
                authData.Password = password;
                var signInController = new SignInController();
                return signInController.SignInImplicitly(authData);
            }

           throw new NoaException(NoaError.UserNameOrPasswordEmpty);
        }

        internal Task<NoaErrorPrivate> ConfirmUser()
        {
            ResetSignInCompletionTask();

            try
            {
                UpdateSessionFromStore();
            }
            catch (NoaInternalException e)
            {
                return Task.FromResult<NoaErrorPrivate>(e.Error);
            }

            UpdateUserProfileAndDeviceInfoUpdateStatus();
            

            // Confirmation needs an existing signed-in user and opens the UI in ConfirmUser mode,
            // which also skips the profile refresh after success.
            if (ClientSession.Account != null && ClientSession.Account.UserInfo != null )
            {
                var signInController = new SignInController();
                return signInController.SignInExplicitly(NoaUiInternal.ConfirmUser);
            }
            else
            {
                return Task.FromResult<NoaErrorPrivate>(NoaErrorPrivate.NotSignedIn);
            }
        }
    }
}
