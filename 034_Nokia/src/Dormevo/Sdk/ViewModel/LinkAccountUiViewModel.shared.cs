/*
 * Backs the screen where the user enters only a password to link a federated account or to sign
 * in. The caller must set AuthData first. SignIn copies the password into it and hands a fresh
 * completion source to a handler chosen by page mode and purchase flag. A continuation then
 * forwards the result to the caller's task and, on Ok, completes MasterViewModel.SignInTask.
 */
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Common;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Dormevo.Sdk.ViewModel {
    internal class LinkAccountUiViewModel : ViewModelBase {
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;
        private bool _isOperationInProgress;
        private string _password;
        private string _header;
        private string _infoOne;
        private string _errorInfo;
        private bool _isSignInButtonEnabled;

        public string Password {
            get { return _password; }
            set {
                SetProperty(ref _password, value);
                // The button is enabled only while Password is non-empty, since it is the only
                // field on this screen.
                IsSignInButtonEnabled = !string.IsNullOrEmpty(Password);
            }
        }

        public bool IsOperationInProgress {
            get {
                return _isOperationInProgress;
            }
            set {
                SetProperty(ref _isOperationInProgress, value);
            }
        }

        public bool IsSignInButtonEnabled {
            get { return _isSignInButtonEnabled; }
            set { SetProperty(ref _isSignInButtonEnabled, value); }
        }
        public string Header {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }
        public string InfoOne {
            get { return _infoOne; }
            set { SetProperty(ref _infoOne, value); }
        }
        public string ErrorInfo {
            get { return _errorInfo; }
            set { SetProperty(ref _errorInfo, value); }
        }

        /// <summary>
        /// Filled by the caller before SignIn; SignIn writes only Password into it and passes the
        /// same object to the handler, and a null value makes SignIn throw a
        /// NullReferenceException.
        /// </summary>
        internal Noa.Sdk.Data.AuthenticationData AuthData {
            get;
            set;
        }
        internal LinkAccountUiViewModel() {
        }

        internal void FireSignInResponse(NoaErrorPrivate error) {
            MasterViewModel.SignInTask.SetResult(error);
        }

        /// <summary>
        /// Unlike the IDP screen, this sets no error text; callers get the raw error code through
        /// the returned task.
        /// </summary>
        internal Task<NoaErrorPrivate> SignIn(NoaUiInternal pageMode, bool confirmPurchase = false) {
            TaskCompletionSource<NoaErrorPrivate> retTask = new TaskCompletionSource<NoaErrorPrivate>();
            IsOperationInProgress = true;

            AuthData.Password = Password;

            _signInTask = new TaskCompletionSource<NoaErrorPrivate>();
            _signInTask.Task.ContinueWith(task => {
                // Cleared for every outcome before the caller's task completes.
                IsOperationInProgress = false;

                if (task.Status == TaskStatus.RanToCompletion) {
                    retTask.SetResult(task.Result);
                    if (task.Result == NoaErrorPrivate.Ok) {
                        FireSignInResponse(task.Result);
                    }
                } else if (task.Status == TaskStatus.Canceled) {
                    retTask.SetCanceled();
                } else if (task.Status == TaskStatus.Faulted) {
                    System.Exception exception = task.Exception;
                    NoaInternalException dormevoInternalException = exception.InnerException as NoaInternalException;
                    if (dormevoInternalException != null) {
                        retTask.TrySetException(exception);
                        SetSignInTaskComplete(dormevoInternalException.Error);
                    } else {
                        retTask.TrySetException(new NoaInternalException(
                            NoaErrorPrivate.UnknownError, null, null));
                        SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                    }
                }
            });
            // Page mode LinkAccountUi links the federated account, or confirms the linked user
            // when confirmPurchase is set; every other mode ignores confirmPurchase and runs a
            // normal sign-in with the stored data.
            if (pageMode == NoaUiInternal.LinkAccountUi) {
                if (confirmPurchase) {
                    var confirmUserHandler = new ConfirmUserHandler(_signInTask);
                    confirmUserHandler.ConfirmUser(AuthData, ConfirmUserType.Linked);
                } 
                else {
                    var idpSignInHandler = new IdpSignInHandler(_signInTask);
                    idpSignInHandler.LinkFedAccountWithNoa(AuthData);
                }
            }
            else {
                var signInHandler = new SignInHandler(_signInTask);
                signInHandler.SignInNoA(AuthData, true);
            }

            return retTask.Task;
        }
    }
}
