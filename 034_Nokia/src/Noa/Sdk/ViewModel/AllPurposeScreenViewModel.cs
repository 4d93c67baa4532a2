/*
 * Backs a sign-in screen: it holds the password and button state the view binds to, and forwards
 * progress, overlay and message values to the shared MasterViewModelInfo, so other screens see the
 * same values. SignIn subscribes SignInResponseHandler to the engine before it starts the engine's
 * sign-in. The handler removes itself. On failure it resets the UI on the dispatcher and shows
 * either a credential dialog from HandleError or a generic one; on success it copies the engine's
 * terms-acceptance flag. In both cases it then raises SignInCompleted on the dispatcher. The
 * DataMember properties form the serializable screen state, and the password is not among them.
 */
namespace Nokia.Noa.Sdk.ViewModel
{
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows;

    [DataContract]
    public class AllPurposeScreenViewModel : ViewModelBase, INotifyPropertyChanged
    {
        private string _password;
        private bool _isShowPasswordEnabled;
        private bool _isSignInButtonEnabled;
        private bool _learnMoreClicked;
        private bool _needsTosAcceptance;
        private bool _isDontSeeIDGridOpened;
        private bool _isDontSeeIDLinkEnabled;

        #region Properties
        /// <summary>
        /// Has no backing field: it reads the engine's PreAccountData on each access, yields an
        /// empty string when there is none, and never raises a change notification.
        /// </summary>
        public string UserName
        {
            get
            {
                if (NoaEngine.Instance.PreAccountData != null)
                {
                    return NoaEngine.Instance.PreAccountData.UserName;
                }
                return string.Empty;
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                this.NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Unlike Password, this setter raises no PropertyChanged, so bindings see a new value only
        /// when they read it again; IsDontSeeIDGridOpened behaves the same way.
        /// </summary>
        [DataMember]
        public bool IsLearnMoreClicked
        {
            get
            {
                return _learnMoreClicked;
            }

            set
            {
                _learnMoreClicked = value;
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

        public bool IdpPartnersPresent
        {
            get { return MasterViewModelInfo.IdpPartnersPresent; }
        }

        /// <summary>
        /// A double taken from the shared info; HandleError only tests whether it is above zero to
        /// choose the dialog text.
        /// </summary>
        public double IdpPartnersListCount
        {
            get { return MasterViewModelInfo.IdpPartnersListCount; }
        }

        [DataMember]
        public string FocussedFieldName { get; set; }

        /// <summary>
        /// Passes straight through to MasterViewModelInfo without notifying from here, so the value
        /// is shared with any other view model that reads the same info.
        /// </summary>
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

        [DataMember]
        public  bool IsSignInButtonEnabled
        {
            get
            {
                return _isSignInButtonEnabled;
            }

            set
            {
                _isSignInButtonEnabled = value;
                this.NotifyPropertyChanged("IsSignInButtonEnabled");
            }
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
        public  bool IsDontSeeIDLinkEnabled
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

        /// <summary>
        /// Copied from the engine only after a successful sign-in; after a failure it keeps its
        /// previous value.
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

        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on the dispatcher after every sign-in response, success or failure, with the
        /// error data and the account the engine passed in.
        /// </summary>
        internal event NoaAuthenticationHandler SignInCompleted;
        #endregion

        #region Methods

        /// <summary>
        /// Forwards the error to the engine's sign-in response with no account.
        /// </summary>
        internal void FireSignInResponse(ErrorData error)
        {
            NoaEngine.Instance.FireSignInResponse(error, null);
        }

        /// <summary>
        /// The handler is subscribed before SignIn is called, so the engine's completion reaches
        /// it. The user name comes from PreAccountData, which must not be null here, whereas the
        /// UserName property falls back to an empty string.
        /// </summary>
        internal void SignIn()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(this.SignInResponseHandler);
             NoaEngine.Instance.SignIn(NoaEngine.Instance.PreAccountData.UserName,this.Password);
        }

        /// <summary>
        /// With runInDispatcher true, the reset is queued through BeginInvoke and runs later on the
        /// UI thread, so the fields are not yet cleared when this method returns.
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsPrivate());
            }
            else
            {
                this.ResetUiElementsPrivate();
            }
        }

        /// <summary>
        /// Handles the signin response callback 
        /// </summary>
        /// <param name="data">Error data</param>
        /// <param name="account">Signed in account</param>
        private void SignInResponseHandler(ErrorData data, Account account)
        {
            // Removing a newly created delegate works because delegate equality compares target
            // and method. Doing this first keeps the handler from running again on later engine
            // sign-ins.
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(this.SignInResponseHandler);
            if (null != data)
            {
                // Only the failure path clears the password and hides the overlay; this runs
                // through the dispatcher, so it lands after the handler returns.
                this.ResetUiElements(true);
                ErrorStatus error = data.ClientErrorCode();
                if (!this.HandleError(error))
                {
                    this.HandleGenericError(error, true, false);
                }
            }
            else
            {
                // On success the overlay and progress flags set by SignIn stay as they are;
                // whoever handles SignInCompleted takes over from here.
                NeedsTosAcceptance = NoaEngine.Instance.NeedsTosAcceptance;
            }
            // Runs on both paths, with data null when no error was reported.
            Deployment.Current.Dispatcher.BeginInvoke(() => this.SignInCompleted(data, account));
        }

        private void ResetUiElementsPrivate()
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            // Clears the password and disables the sign-in button, so a retry needs fresh input.
            Password = string.Empty;
            IsSignInButtonEnabled = false;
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
            // Returns true only for the credential errors, after queuing a dialog. False
            // leaves the error to the caller.
            bool result = true;
            // Example: for any of the three credential errors with IdpPartnersListCount 2, the
            // message is the either-password text and the title is the incorrect-password text.
            // With 0, that same text becomes the message and the header string becomes the title.
            // Any other status returns false and shows no dialog.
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
