/*
 * Backs a re-authentication screen that asks the already signed-in user for the password again.
 * The constructor resets the UI and loads the user name from the engine before it records whether
 * the screen came from settings. ReAuthenticateUser subscribes ConfirmPasswordResponseHandler and
 * asks the engine to validate the password in the re-authentication state. The handler removes
 * itself, resets the UI and reports the error on failure, then raises OperationCompletedEvent on
 * the dispatcher. Progress, overlay and provisioning-error flags live in the shared
 * MasterViewModelInfo rather than in this instance, and DeleteAccount skips the password flow and
 * asks the engine to sign out.
 */
namespace Nokia.Noa.Sdk.ViewModel
{
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows;

    [DataContract]
    public class ReAuthenticationViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private string _passwordField;
        private bool _isShowPasswordEnabled;
        private string _userName;
        private bool _needsTosAcceptance;
        private bool _isDontSeeIDGridOpened;
        private bool _isDontSeeIDLinkEnabled;
        private bool _isFromSettingsApp;
        private bool _isDeleteAccountClicked;

        /// <summary>
        /// RecreateUi runs first, so Username is filled from SignedInUser and Password starts
        /// empty; IsFromSettingsApp is assigned afterwards and raises no notification.
        /// </summary>
        internal ReAuthenticationViewModel(bool IsFromSettings = false)
        {
            this.RecreateUi();
            this.IsFromSettingsApp = IsFromSettings;
        }

        #region Properties
        /// <summary>
        /// Marked DataMember, so the user name is part of the serialized state while Password is
        /// not.
        /// </summary>
        [DataMember]
        public string Username
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                this.NotifyPropertyChanged("Username");
            }
        }
        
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

        [DataMember]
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

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool IsDeleteAccountClicked
        {
            get
            {
                return _isDeleteAccountClicked;
            }
            set
            {
                _isDeleteAccountClicked = value;
                this.NotifyPropertyChanged("IsDeleteAccountClicked");
            }
        }

        [DataMember]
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

        [DataMember]
        public string FocussedFieldName { get; set; }

        public bool IsOperationInProgress
        {
            get
            {
                return MasterViewModelInfo.IsOperationInProgress;
            }
            set
            {
                MasterViewModelInfo.IsOperationInProgress = value;
            }
        }

        public bool IsOverlayCanvasVisible
        {
            get
            {
                return MasterViewModelInfo.IsOverlayCanvasVisible;
            }
            set
            {
                MasterViewModelInfo.IsOverlayCanvasVisible = value;
            }
        }

        public string ProgressBarMessage
        {
            get
            {
                return MasterViewModelInfo.ProgressBarMessage;
            }
            set
            {
                MasterViewModelInfo.ProgressBarMessage = value;
            }
        }

        /// <summary>
        /// Reads through two levels of the shared info, so FederationScreenInfo must be non-null
        /// whenever this is read or written.
        /// </summary>
        internal bool DisplayErrorInProvisioning
        {
            get
            {
                return MasterViewModelInfo.FederationScreenInfo.DisplayErrorInProvisioning;
            }
            set
            {
                MasterViewModelInfo.FederationScreenInfo.DisplayErrorInProvisioning = value;
            }
        }

        /// <summary>
        /// Updated only when OperationCompletedEvent has a subscriber at response time, and in that
        /// case on both success and failure.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get
            {
                return _needsTosAcceptance;
            }

            set
            {
                _needsTosAcceptance = value;
            }
        }

        public bool IdpPartnersPresent
        {
            get { return MasterViewModelInfo.IdpPartnersPresent; }
        }

        /// <summary>
        /// HandleError only checks whether this is above zero.
        /// </summary>
        public double IdpPartnersListCount
        {
            get { return MasterViewModelInfo.IdpPartnersListCount; }
        }

        [DataMember]
        public bool IsDontSeeIDGridOpened
        {
            get
            {
                return _isDontSeeIDGridOpened;
            }

            set
            {
                _isDontSeeIDGridOpened = value;
            }
        }

        [DataMember]
        public bool IsDontSeeIDLinkEnabled
        {
            get
            {
                return _isDontSeeIDLinkEnabled;
            }

            set
            {
                _isDontSeeIDLinkEnabled = value;
                this.NotifyPropertyChanged("IsDontSeeIDLinkEnabled");
            }
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        internal event NoaGenericResponseHandler OperationCompletedEvent;
        #endregion

        #region Methods

        internal void FireSignInResponse(ErrorData error)
        {
            NoaEngine.Instance.FireSignInResponse(error, null);
        }

        /// <summary>
        /// The handler is attached before ValidatePassword starts, so the completion reaches it;
        /// each call adds one subscription, which the handler removes again.
        /// </summary>
        internal void ReAuthenticateUser()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;
            NoaEngine.Instance.PasswordValidationCompleted += new NoaGenericResponseHandler(this.ConfirmPasswordResponseHandler);
            NoaEngine.Instance.ValidatePassword(this.Password, ConfirmPasswordState.ReAuthentication);
        }

        /// <summary>
        /// Replaces any user name restored from serialized state with the engine's current
        /// signed-in user.
        /// </summary>
        internal void UpdateSessionData()
        {
            this.Username = NoaEngine.Instance.SignedInUser;
        }

        /// <summary>
        /// With runInDispatcher true the reset is queued on the UI thread and happens after this
        /// returns; with false it is applied at once on the calling thread.
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsinPrivate());
            }
            else
            {
                this.ResetUiElementsinPrivate();
            }

        }

        /// <summary>
        /// The reset is synchronous, so the cleared state is in place before UpdateSessionData runs
        /// and before the constructor continues.
        /// </summary>
        internal void RecreateUi()
        {
            this.ResetUiElements(false);
            this.UpdateSessionData();
        }

        /// <summary>
        /// Does not go through ReAuthenticateUser; it calls the engine's SignOut directly with
        /// true.
        /// </summary>
        public void DeleteAccount()
        {
            NoaEngine.Instance.SignOut(true);
        }

        private void ConfirmPasswordResponseHandler(ErrorData data)
        {
            // Removing a newly created delegate works because delegate equality compares target
            // and method, so later validations do not reach this instance.
            NoaEngine.Instance.PasswordValidationCompleted -= new NoaGenericResponseHandler(this.ConfirmPasswordResponseHandler);
            if (null != data)
            {
                // Only the failure path clears the password and hides the overlay; on success they
                // stay as ReAuthenticateUser set them until a listener or RecreateUi changes them.
                ResetUiElements(true);
                ErrorStatus error = data.ClientErrorCode();
                if (!HandleError(error))
                {
                   HandleGenericError(error, true, false); 
                }
            }
            // With no subscriber nothing is raised and NeedsTosAcceptance keeps its old value.
            // Otherwise the event fires on the dispatcher with data, which is null when no error
            // was reported.
            if (null != OperationCompletedEvent)
            {
                this.NeedsTosAcceptance = NoaEngine.Instance.NeedsTosAcceptance;
                Deployment.Current.Dispatcher.BeginInvoke(() => this.OperationCompletedEvent(data));
            }
        }

        private void ResetUiElementsinPrivate()
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            // Unlike the sign-in screen's reset, there is no button state to clear here.
            Password = string.Empty;
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handles scenarios when we have entered wrong password or email address
        /// </summary>
        /// <param name="error">Error data</param> 
        private bool HandleError(ErrorStatus error)
        {
            // Example: for any of the three credential errors with IdpPartnersListCount 3, the
            // message is the either-password text and the title is the incorrect-password text.
            // With 0, that same text becomes the message and the header string becomes the title.
            // Every other status returns false and leaves the dialog to HandleGenericError in the
            // caller.
            bool result = true;
            string message = string.Empty;
            string title = string.Empty;
            switch (error)
            {
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_INVALID_CREDENTIALS:
                    if (IdpPartnersListCount > 0)
                    {
                        message = StringLibrary.wp_error_signin_either_nokiapwd_signin;
                        title = StringLibrary.wp_error_signin_password_incorrect_text;
                    }
                    else
                    {
                        message = StringLibrary.wp_error_signin_password_incorrect_text;
                        title = StringLibrary.wp_error_signin_password_incorrect_header;
                    }
                    break;
                default:
                    result = false;
                    break;
            }
            if (result)
            {
                this.NotifyUserInDispatcher(message, title, false);
            }
            return result;
        }
        #endregion
    }
}
