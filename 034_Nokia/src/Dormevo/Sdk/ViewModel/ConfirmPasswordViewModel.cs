/*
 * View model for a password-confirmation screen. It holds the typed password and the signed-in
 * username, and raises change notifications for its own fields. Progress, overlay and
 * identity-partner state live on the shared MasterViewModelInfo. ConfirmPassowrd shows the
 * overlay, subscribes a one-shot handler to the engine's validation event and starts validation.
 * The handler unsubscribes and clears the UI, then either reports completion or, on the third
 * failure, marks attempts as expired and raises AttemptsExpiredEvent on the dispatcher.
 * RecreateUi, which the constructor calls, resets the counter and reloads the username.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    [DataContract]
    public class ConfirmPasswordViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Failures are counted in _attemptsCount. The first and second failures allow a retry. The
        /// third reaches this limit and ends retries.
        /// </summary>
        private const int MaxSigninAttempts = 3;
        private bool _attemptsExpiredDialogVisibility;
        private int _attemptsCount;
        private string _passwordField;
        private bool _isShowPasswordEnabled;
        private string _userName;
        private bool _needsTosAcceptance;
        private bool _isDontSeeIDGridOpened;
        private bool _isDontSeeIDLinkEnabled;

        /// <summary>
        /// Calling RecreateUi here means a new instance starts with a zero attempt count, an empty
        /// password, a hidden overlay and the engine's current signed-in user.
        /// </summary>
        public ConfirmPasswordViewModel()
        {
            this.RecreateUi();
        }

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

        /// <summary>
        /// The value is stored on MasterViewModelInfo, so other view models that share it see it
        /// too. No PropertyChanged is raised from this class for it.
        /// </summary>
        public string ProgressBarMessage
        {
            get
            {
                return ViewModelBase.MasterViewModelInfo.ProgressBarMessage;
            }

            set
            {
                ViewModelBase.MasterViewModelInfo.ProgressBarMessage = value;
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
                                
                NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        [DataMember]
        public String FocussedFieldName { get; set; }

        public bool IsOperationInProgress
        {
            get
            {
                return ViewModelBase.MasterViewModelInfo.IsOperationInProgress;
            }

            set
            {
                ViewModelBase.MasterViewModelInfo.IsOperationInProgress = value;
            }
        }

        public bool IsOverlayCanvasVisible
        {
            get 
            {
                return ViewModelBase.MasterViewModelInfo.IsOverlayCanvasVisible;
            }

            set
            {
                ViewModelBase.MasterViewModelInfo.IsOverlayCanvasVisible = value;
            }
        }

        /// <summary>
        /// Read-only pass-through to the shared master state. HandleError uses the count form to
        /// choose its message.
        /// </summary>
        public bool IdpPartnersPresent
        {
            get
            {
                return ViewModelBase.MasterViewModelInfo.IdpPartnersPresent;
            }
        }

        public double IdpPartnersListCount
        {
            get
            {
                return ViewModelBase.MasterViewModelInfo.IdpPartnersListCount;
            }
        }

        [DataMember]
        public bool AttemptsExpiredDialogVisibility
        {
            get
            {
                return _attemptsExpiredDialogVisibility;
            }

            set
            {
                _attemptsExpiredDialogVisibility = value;
                this.NotifyPropertyChanged("AttemptsExpiredDialogVisibility");
            }
        }

        [DataMember]
        public bool IsDontSeeIDGridOpened
        {
            get
            {
                return _isDontSeeIDGridOpened;
            }

            // Unlike most setters here, this one raises no PropertyChanged. A bound view sees a
            // new value only when it reads the property again.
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

        internal bool IsAttemptsExpired { get; set; }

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

        internal String IdpName
        {
            get
            {
                return NoaEngine.Instance.IdpUsedForLastSignIn;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal event NoaGenericResponseHandler OperationCompletedEvent;

        internal event NoaGenericResponseHandler AttemptsExpiredEvent;

        /// <summary>
        /// Forwards the error to the engine's sign-in response, passing null as the second
        /// argument.
        /// </summary>
        internal void FireSignInResponse(ErrorData error)
        {
            NoaEngine.Instance.FireSignInResponse(error, null);
        }

        /// <summary>
        /// The handler is subscribed before ValidatePassword is called, so a completion raised
        /// during that call still reaches it. The handler removes itself, so each call adds exactly
        /// one subscription.
        /// </summary>
        internal void ConfirmPassowrd()
        {
            this.IsOverlayCanvasVisible = true;
            this.IsOperationInProgress = true;

            NoaEngine.Instance.PasswordValidationCompleted += new NoaGenericResponseHandler(this.ConfirmPasswordResponseHandler);
            NoaEngine.Instance.ValidatePassword(this.Password, ConfirmPasswordState.ConfirmPassword);
        }

        internal void UpdateSessionData()
        {
            this.Username = NoaEngine.Instance.SignedInUser;
        }

        /// <summary>
        /// When runInDispatcher is true, the reset is queued with BeginInvoke and this method
        /// returns before it runs. The response handler passes true. RecreateUi uses the direct
        /// path.
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsinPrivate());
            }
            else
            {
                ResetUiElementsinPrivate();
            }
        }

        /// <summary>
        /// The UI is cleared first, then the failure counter and expired flag are reset, and
        /// finally Username is refreshed from the engine.
        /// </summary>
        internal void RecreateUi()
        {
            this.ResetUiElements();
            _attemptsCount = 0;
            this.IsAttemptsExpired = false;
            this.UpdateSessionData();
        }

        /// <summary>
        /// Null data means success: the ToS flag is copied from the engine and completion is
        /// reported with null. Non-null data is a failure and counts toward MaxSigninAttempts.
        /// Removing a freshly built delegate works because delegates compare equal when their
        /// target and method match.
        /// </summary>
        private void ConfirmPasswordResponseHandler(ErrorData data)
        {
            NoaEngine.Instance.PasswordValidationCompleted -= new NoaGenericResponseHandler(this.ConfirmPasswordResponseHandler);

            if(data != null)
            {
                this.ResetUiElements(true);
                ErrorStatus error = data.ClientErrorCode();
                // The counter is incremented before the comparison. After the third failure it
                // equals 3, which is not below MaxSigninAttempts, so the expired branch runs.
                _attemptsCount++;

                if(_attemptsCount < MaxSigninAttempts)
                {
                    // Credential-type errors are shown by HandleError. Every other status falls
                    // through to the base class's HandleGenericError.
                    if(!HandleError(error))
                    {
                        HandleGenericError(error, true, false);
                    }

                    Deployment.Current.Dispatcher.BeginInvoke(() => this.OperationCompletedEvent(data));
                }
                else
                {
                    // IsAttemptsExpired is set at once on the calling thread. Inside the
                    // dispatched block, the dialog flag is set before AttemptsExpiredEvent fires,
                    // so listeners already see it as true.
                    this.IsAttemptsExpired = true;

                    Deployment.Current.Dispatcher.BeginInvoke(() => 
                    {
                        this.AttemptsExpiredDialogVisibility = true;
                        this.AttemptsExpiredEvent(null);
                    });
                }
            }
            else
            {
                this.NeedsTosAcceptance = NoaEngine.Instance.NeedsTosAcceptance;

                Deployment.Current.Dispatcher.BeginInvoke(() => this.OperationCompletedEvent(null));
            }
        }
        
        /// <summary>
        /// Clearing Password raises PropertyChanged, so a bound password box empties after each
        /// attempt.
        /// </summary>
        private void ResetUiElementsinPrivate()
        {
            this.IsOperationInProgress = false;
            this.IsOverlayCanvasVisible = false;
            this.Password = String.Empty;
        }

        /// <summary>
        /// Checks for subscribers before raising, so changes made when no view is bound do not
        /// throw.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Three statuses count as a wrong password. If any identity partners exist (count above
        /// zero), the message points to the alternative sign-in and the title is the
        /// incorrect-password text. Otherwise the incorrect-password text and header are used.
        /// Returns false without showing anything for any other status.
        /// </summary>
        private bool HandleError(ErrorStatus error)
        {
            bool isErrorHandledLocally = true;
            string messageToDisplayToUser = String.Empty;
            string titleOfTheMessageToDisplayToUser = String.Empty;
            if (error == ErrorStatus.E_NOT_AUTHORIZED || error == ErrorStatus.E_INVALID_MESSAGE_FORMAT || error == ErrorStatus.E_INVALID_CREDENTIALS)
            {
                if (this.IdpPartnersListCount > 0)
                {
                    messageToDisplayToUser = Noa.Sdk.Localization.StringLibrary.wp_error_signin_either_nokiapwd_signin;
                    titleOfTheMessageToDisplayToUser = Noa.Sdk.Localization.StringLibrary.wp_error_signin_password_incorrect_text;
                }
                else
                {
                    messageToDisplayToUser = Noa.Sdk.Localization.StringLibrary.wp_error_signin_password_incorrect_text;
                    titleOfTheMessageToDisplayToUser = Noa.Sdk.Localization.StringLibrary.wp_error_signin_password_incorrect_header;
                }
            }
            else
            {
                isErrorHandledLocally = false;
            }

            if (isErrorHandledLocally)
            {
                // The user is notified through the dispatcher with the chosen text and title. The
                // last argument is passed as false.
                this.NotifyUserInDispatcher(messageToDisplayToUser, titleOfTheMessageToDisplayToUser, false);
            }

            return isErrorHandledLocally;
        }
    }
}
