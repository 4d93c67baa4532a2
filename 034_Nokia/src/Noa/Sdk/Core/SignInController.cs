/*
 * Runs one sign-in attempt per instance and reports it through a public completion source. A
 * private completion source goes to the sign-in handler or the view container's UI; a continuation
 * on it translates the raw result, fetching profile and device info on success, relaunching the
 * terms UI when terms were not accepted, and clearing or deleting the stored account on certain
 * failures, before completing the public task. UI work runs on a dispatcher captured once,
 * statically, while a window exists.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Common;


namespace Nokia.Noa.Sdk.Core
{
    internal class SignInController : BaseController
    {
        /// <summary>
        /// Public outcome returned by SignInImplicitly and SignInExplicitly; only the continuation
        /// built in CreateTaskForSignInOperation completes it.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;
        /// <summary>
        /// Raw result source handed to SignInHandler or ViewContainer; replaced when a terms-update
        /// round starts.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTaskPrivate;

        /// <summary>
        /// Shared by all instances and set only the first time Window.Current is available; later
        /// instances reuse it.
        /// </summary>
        private static CoreDispatcher _dispatcher;
        private bool _allowUiLaunch;
        private NoaUiInternal _noaUiInternal; 

        internal SignInController(bool allowLaunchUI = false)
        {
            if (Window.Current != null && _dispatcher == null)
            {
                _dispatcher = Window.Current.Dispatcher;
            }
            _allowUiLaunch = allowLaunchUI;
            _signInTask = new TaskCompletionSource<NoaErrorPrivate>();
            this._noaUiInternal = NoaUiInternal.LandingScreen;
            // Must run after _signInTask exists, because the continuation it attaches completes
            // that source.
            CreateTaskForSignInOperation();
            
        }

        internal Task<NoaErrorPrivate> SignInImplicitly(AuthenticationData authData, string refreshToken = null)
        {
            var signInHandler = new SignInHandler(_signInTaskPrivate);
            // Only the presence of a refresh token picks the branch: without one the supplied
            // credentials are used, with one the refresh path runs, and the token value itself is
            // not passed on.
            if (string.IsNullOrEmpty(refreshToken))
            {
                 signInHandler.SignInNoA(authData, true);
            }
            else
            {
                 signInHandler.SignInWithRefreshToken(authData);
            }
            
            return _signInTask.Task;
        }

        internal async Task<NoaErrorPrivate> UpdateProfileFromNoA()
        {
            var profileTask = new TaskCompletionSource<NoaErrorPrivate>();
            NoaErrorPrivate result = NoaErrorPrivate.Ok;

            // An empty AccountId makes the profile required, so the fetch is awaited and a failure
            // clears the session and deletes the stored account; otherwise the fetch starts
            // unawaited and Ok is returned at once.
            if (String.IsNullOrEmpty(ClientSession.Account.UserInfo.AccountId))
            {
                result = await (new ProfileHandler(new TaskCompletionSource<NoaErrorPrivate>()).FetchProfileInfo(true));
                if (result != NoaErrorPrivate.Ok)
                {
                    ClientSession.Account = null;

                    //perform signOut if there is a failure in fetching id and type
                    new SignOutController().SignOut();
                }
                profileTask.SetResult(result);
            }
            else
            {
                new ProfileHandler(null).FetchProfileInfo(true);
                profileTask.SetResult(NoaErrorPrivate.Ok);
            }
            // profileTask is already completed on both paths, so reading Result does not block.
            return profileTask.Task.Result;
        }

        internal Task<NoaErrorPrivate> SignInExplicitly(NoaUiInternal noaUiInternal = NoaUiInternal.LandingScreen)
        {
            this._noaUiInternal = noaUiInternal;
            // The requested mode is kept in a field for the view container, while the UI itself
            // starts at the splash screen.
            LaunchUi(NoaUiInternal.SplashScreen);
            return _signInTask.Task;
        }

        internal async void LaunchUi(NoaUiInternal uiType)
        {
            if (_dispatcher != null)
            {
                await _dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    CreateViewContainer(uiType);
                });
            }
            else
            {
                CreateViewContainer(uiType);
            }
        }

        private void CreateViewContainer(NoaUiInternal uiType)
        {
            // ConfirmUserPageMode is reset first so an earlier confirm session on the shared
            // instance does not carry over.
            ViewContainer.GetInstance().UiMode = _noaUiInternal;
            ViewContainer.GetInstance().ConfirmUserPageMode = false;
            if (this._noaUiInternal == NoaUiInternal.ConfirmUser)
            {
                ViewContainer.GetInstance().ConfirmUserPageMode = true;
            }
            // The UI completes the private source, whose continuation forwards the result to
            // _signInTask.
            ViewContainer.GetInstance().SignInTask = _signInTaskPrivate;
            ViewContainer.GetInstance().LaunchUi(uiType, null, null);
            
        }

        internal void UpdateDeviceInformation()
        {
            try
            {
                new UpdateDevicesHandler().UpdateDeviceInfo();
            }
            catch (Exception)
            {
            }
        }

        private void CreateTaskForSignInOperation()
        {
            // A new source is made only when none exists or the current one has left
            // WaitingForActivation, meaning it already finished and cannot be set again.
            if(_signInTaskPrivate == null || _signInTaskPrivate.Task.Status != TaskStatus.WaitingForActivation)
            {
                _signInTaskPrivate = new TaskCompletionSource<NoaErrorPrivate>();
                _signInTaskPrivate.Task.ContinueWith(async (task) =>
                {
                    if (task.Status == TaskStatus.RanToCompletion)
                    {
                        if (task.Result == NoaErrorPrivate.Ok)
                        {
                            var result = NoaErrorPrivate.Ok;
                            // Confirm-user sign-ins skip the profile refresh; a profile fetch that
                            // throws becomes NotSignedIn.
                            if (this._noaUiInternal != NoaUiInternal.ConfirmUser)
                            {
                                try
                                {
                                    result = await UpdateProfileFromNoA();
                                }
                                catch (Exception)
                                {
                                    result = NoaErrorPrivate.NotSignedIn;
                                }
                            }
                            _signInTask.SetResult(result);
                            
                            if (result == NoaErrorPrivate.Ok)
                            {
                                UpdateDeviceInformation();
                            }
                        }
                        else
                        {
                            // Here _signInTask stays pending: a fresh private source is created
                            // before launching the terms UI, so CreateViewContainer hands over the
                            // new one, and its continuation completes _signInTask later.
                            if (task.Result == NoaErrorPrivate.TermsNotAccepted && _allowUiLaunch)
                            {
                                this.CreateTaskForSignInOperation();
                                LaunchUi(NoaUiInternal.TermsUpdate);
                            }
                            else
                            {
                                if (task.Result == NoaErrorPrivate.TermsUpdateCancelled)
                                {
                                    // Cancelling the terms update signs out locally by clearing
                                    // the session and deleting the stored account.
                                    ClientSession.Account = null;
                                    var storage = new StorageHandler(NoaStorageType.CurrentUser);
                                    storage.Delete(ClientConfiguration.NoaStoreName, true);
                                }
                                if (task.Result == NoaErrorPrivate.DiskAccessDenied || task.Result == NoaErrorPrivate.InsufficientDiskSpace || task.Result == NoaErrorPrivate.GenericIOError || task.Result == NoaErrorPrivate.InvalidClientConfiguration)
                                {
                                    ClientSession.Account = null;
                                }
                                _signInTask.SetResult(task.Result);
                            }
                        }
                    }
                    else if (task.Status == TaskStatus.Canceled)
                    {
                        _signInTask.SetResult(NoaErrorPrivate.NotSignedIn);
                    }
                    else if (task.Status == TaskStatus.Faulted)
                    {
                        var error = NoaErrorPrivate.NotSignedIn;
                        var ex = task.Exception;
                        // Only a NoaInternalException other than InvalidClientConfiguration keeps
                        // its own error and clears the session; anything else reports NotSignedIn.
                        var internalException = ex.InnerException as NoaInternalException;
                        if (internalException != null && internalException.Error != NoaErrorPrivate.InvalidClientConfiguration)
                        {
                            error = internalException.Error;
                            ClientSession.Account =  null;
                        }

						_signInTask.SetResult(error);
                        
                    }
                });    
            }     
        }        
    }
}
