/*
 * Drives the account management screen by keeping the password entry and visibility flags for
 * binding and passing password validation and account deletion to the shared NoaEngine.Instance.
 * Each request subscribes a handler to the matching engine event before starting the call, and
 * that handler removes itself when the single response arrives. Results flow back through
 * ErrorData: a known code is turned into a message box, first by the local HandleError and then by
 * the base HandleGenericError. Work that touches the UI or listeners is queued on the dispatcher,
 * where the UI reset is queued before the completion event is raised.
 */
namespace Nokia.Noa.Sdk.ViewModel
{
    using System.ComponentModel;
    using System.Windows;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities;

    public class AccountManagementViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private string _passwordField;

        private bool _isShowPasswordEnabled;

        private bool _isPasswordVisible;

        private bool _isLinkedAccountVisible;

        private string _userName;

        private bool _isFromSettingsApp;

        #region -c-o-n-s-t-r-u-c-t-o-r-s-

        // Initializes a new instance of the AccountManagementViewModel class
        public AccountManagementViewModel(bool IsFromSettings = false)
        {
            // The IsFromSettingsApp setter raises no PropertyChanged, so bindings only see a later
            // change if they read the property again.
            this.IsFromSettingsApp = IsFromSettings;
            // This copies SignedInUser once at construction, so a later sign-in on the engine is
            // not reflected here, and the Username setter does not notify either.
            this.Username = NoaEngine.Instance.SignedInUser;
        }

        #endregion -c-o-n-s-t-r-u-c-t-o-r-s-

        #region -p-r-o-p-e-r-t-i-e-s-

        // The following string properties are required to bind to corresponding edit controls.
        public string Password
        {
            get
            {
                return _passwordField;
            }

            set
            {
                _passwordField = value;
                this.NotifyPropertyChanged("Password");
            }
        }

        public bool IsFromSettingsApp
        {
            get
            {
                return _isFromSettingsApp;
            }

            set
            {
                _isFromSettingsApp = value;
            }
        }

        /// <summary>
        /// The value is read from the engine on every get and never raises a change notification.
        /// </summary>
        public string IdpName
        {
            get
            {
                return NoaEngine.Instance.IdpUsedForLastSignIn;
            }
        }

        public string FocussedFieldName { get; set; }

        public bool IsShowPasswordEnabled
        {
            get
            {
                return _isShowPasswordEnabled;
            }

            set
            {
                _isShowPasswordEnabled = value;
                this.NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        public bool PasswordVisibility
        {
            get
            {
                return _isPasswordVisible;
            }

            set
            {
                _isPasswordVisible = value;
                this.NotifyPropertyChanged("PasswordVisibility");
            }
        }

        public bool LinkedAccountVisibility
        {
            get
            {
                return _isLinkedAccountVisible;
            }

            set
            {
                _isLinkedAccountVisible = value;
                this.NotifyPropertyChanged("LinkedAccountVisibility");
            }
        }

        public string Username
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
            }
        }

        /// <summary>
        /// The flag is engine state, so setting it here changes what every other reader of
        /// NoaEngine.Instance sees.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get
            {
                return NoaEngine.Instance.NeedsTosAcceptance;
            }

            set
            {
                NoaEngine.Instance.NeedsTosAcceptance = value;
            }
        }

        #endregion -p-r-o-p-e-r-t-i-e-s-

        #region -e-v-e-n-t-s-

        // Used to notify Silverlight that a property has been changed.
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on the dispatcher with the engine's ErrorData once the sign-out started by
        /// DeleteAccount completes.
        /// </summary>
        internal event NoaGenericResponseHandler SignOutCompleted;

        /// <summary>
        /// Raised on the dispatcher after a password validation completes, with the ErrorData
        /// passed through unchanged, which may be null.
        /// </summary>
        internal event NoaGenericResponseHandler OperationCompletedEvent;

        #endregion -e-v-e-n-t-s-

        #region -c-o-m-m-o-n-m-e-t-h-e-d-s-

        /// <summary>
        /// Subscribing before the call means a response raised during ValidatePassword itself is
        /// still caught, and the handler unsubscribes itself on the first response.
        /// </summary>
        internal void UpdatePassowrd()
        {
            NoaEngine.Instance.PasswordValidationCompleted += this.UpdatePasswordResponseHandler;
            NoaEngine.Instance.ValidatePassword(this.Password, ConfirmPasswordState.AccountManagement);
        }

        #endregion -c-o-m-m-o-n-m-e-t-h-e-d-s-

        #region -p-u-b-l-i-c-m-e-t-h-o-d-s-

        /// <summary>
        /// Deletion goes through the engine's SignOut with true, and its result arrives in
        /// OnSignoutCompleted.
        /// </summary>
        public void DeleteAccount()
        {
            NoaEngine.Instance.SignOutCompleted += this.OnSignoutCompleted;

            NoaEngine.Instance.SignOut(true);
        }

        #endregion -p-u-b-l-i-c-m-e-t-h-o-d-s-

        #region -p-r-i-v-a-t-e-m-e-t-h-o-d-s-

        private void UpdatePasswordResponseHandler(ErrorData data)
        {
            ErrorStatus error;

            // Removing the handler first means each UpdatePassowrd call gets exactly one callback,
            // and a later call subscribes again.
            NoaEngine.Instance.PasswordValidationCompleted -= this.UpdatePasswordResponseHandler;

            // When data is null, error handling is skipped, but the UI reset and the completion
            // event still run.
            if (data != null)
            {
                error = data.ClientErrorCode();

                // The local mapping covers authorization and credential codes, and any other code
                // falls through to the base mapping, which may also show nothing.
                if (!this.HandleError(error))
                {
                    this.HandleGenericError(error);
                }
            }

            this.ResetUiElementsInDispatcher();

            // The event is queued after the reset work, so listeners see the progress and overlay
            // state already cleared.
            Deployment.Current.Dispatcher.BeginInvoke(() => this.OperationCompletedEvent(data));
        }

        private void ResetUiElementsInDispatcher()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                this.IsOperationInProgress = false;
                this.IsOverlayCanvasVisible = false;
                // Clearing through the property rather than the field raises PropertyChanged, so a
                // bound password box is emptied.
                this.Password = string.Empty;
            });
        }

        /// <summary>
        /// Response Handler for signout
        /// </summary>
        /// <param name="error">ErrorData Object</param>
        private void OnSignoutCompleted(ErrorData error)
        {
            // Unsubscribing here keeps a later DeleteAccount from invoking this handler twice.
            NoaEngine.Instance.SignOutCompleted -= this.OnSignoutCompleted;

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (this.SignOutCompleted != null)
                {
                    this.SignOutCompleted(error);
                }
            });
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool HandleError(ErrorStatus error)
        {
            bool handled = true;

            string message = string.Empty;
            string title = string.Empty;

            // E_INVALID_MESSAGE_FORMAT and E_INVALID_CREDENTIALS share the same message and title.
            switch (error)
            {
                case ErrorStatus.E_NOT_AUTHORIZED:
                    message = StringLibrary.A128;
                    title = StringLibrary.A127;
                    break;

                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_INVALID_CREDENTIALS:
                    message = StringLibrary.A125;
                    title = StringLibrary.A124;
                    break;

                default:
                    handled = false;
                    break;
            }

            if (handled)
            {
                // Passing false gives an OK-only box.
                this.NotifyUserInDispatcher(message, title, false);
            }

            return handled;
        }

        #endregion -p-r-i-v-a-t-e-m-e-t-h-o-d-s-
    }
}
