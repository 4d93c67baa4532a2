/*
 * Backs an update-password screen. It exposes bindable title, label, email and password properties
 * and passes password validation and sign-out requests to the shared NoaEngine instance. Each
 * request subscribes a private handler to an engine event just before the call, and that handler
 * unsubscribes itself when it first runs. Handlers turn engine errors into user messages, clear
 * the busy overlay through the dispatcher and then raise this model's own completion event on the
 * dispatcher thread. One of the two Localize methods fills the title, the field labels and the
 * signed-in email.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;

namespace Nokia.Noa.Sdk.ViewModel
{
    public class UpdatePasswordViewModel : ViewModelBase,INotifyPropertyChanged
    {
        #region private variables

        /// <summary>
        /// Set to true by the Nokia account layout and to false by the IDP layout, so the bound
        /// forgot-password option follows which account type is being updated.
        /// </summary>
        private bool _isForgotPasswordEnabled;

        #endregion

        #region public variables and events

        /// <summary>
        /// Password for the user whose password is being updated
        /// </summary>
        public string Password
        {
            get
            {
                return _passwordField;
            }
            set
            {
                _passwordField = value;
                NotifyPropertyChanged("Password");
            }
        }

        public string IDPEmailField
        {
            get
            {
                return _idpEmailField;
            }
            set 
            {
                _idpEmailField = value;
                NotifyPropertyChanged("IDPEmailField");
            }
        }

        /// <summary>
        /// To Hide or Show password.
        /// </summary>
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

        public string UpdatePasswordTitle
        {
            get
            {
                return _updatePasswordTitle;
            }
            set
            {
                _updatePasswordTitle = value;
                NotifyPropertyChanged("UpdatePasswordTitle");
            }
        }

        public string IDPEmailFieldLabel
        {
            get
            {
                return _idpEmailFieldLabel;
            }
            set
            {
                _idpEmailFieldLabel = value;
                NotifyPropertyChanged("IDPEmailFieldLabel");
            }
        }

        public string IdpPasswordFieldLabel
        {
            get
            {
                return _idpPasswordFieldLabel;
            }
            set
            {
                _idpPasswordFieldLabel = value;
                NotifyPropertyChanged("IdpPasswordFieldLabel");
            }
        }

        /// <summary>
        /// Unlike most properties here, the setter raises no change notification, so bindings will
        /// not see later changes; the value normally comes from the constructor argument.
        /// </summary>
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
        /// Plain storage with no change notification, kept for the view; this class never reads it.
        /// </summary>
        public string FocussedFieldName
        {
            get { return sNameOfFocussedField; }
            set { sNameOfFocussedField = value; }
        }

        public bool IsForgotPasswordEnabled
        {
            get
            {
                return _isForgotPasswordEnabled;
            }
            set
            {
                _isForgotPasswordEnabled = value;
                NotifyPropertyChanged("IsForgotPasswordEnabled");
            }
        }

        public bool IsResetPasswordOpened
        {
            get { return sIsResetPasswordOpened; }
            set { sIsResetPasswordOpened = value; }
        }

        /// <summary>
        /// Has no backing field: reads and writes go straight to the engine singleton, so every
        /// user of NoaEngine.Instance shares the value.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get { return NoaEngine.Instance.NeedsTosAcceptance; }
            set
            {
                NoaEngine.Instance.NeedsTosAcceptance = value;
            }
        }

        /// <summary>
        /// Read-only and taken from the engine at each access; the IDP localization inserts it into
        /// its format strings.
        /// </summary>
        internal string IdpName
        {
            get { return NoaEngine.Instance.IdpUsedForLastSignIn; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on the dispatcher thread with null after a successful validation, or with the
        /// engine's error data.
        /// </summary>
        internal event NoaGenericResponseHandler OperationCompletedEvent;
        internal event NoaGenericResponseHandler SignOutCompleted;

        #region private fields

        private bool _isFromSettingsApp;
        private bool _isShowPasswordEnabled;

        #endregion

        private string _passwordField;
        private string _updatePasswordTitle;
        private string _idpEmailFieldLabel;
        private string _idpPasswordFieldLabel;
        private string _idpEmailField;
        private string sNameOfFocussedField;
        private bool sIsResetPasswordOpened;
        
        #endregion

        #region constructor

        public UpdatePasswordViewModel(bool IsFromSettings = false)
        {
            IsFromSettingsApp = IsFromSettings;
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Subscribing before ValidatePassword means a response raised during the call still
        /// reaches the handler. On success the handler leaves the overlay and busy flags set; only
        /// the error path clears them.
        /// </summary>
        internal void UpdatePassowrd()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            NoaEngine.Instance.PasswordValidationCompleted += UpdatePasswordResponseHandler;
            NoaEngine.Instance.ValidatePassword(Password, ConfirmPasswordState.UpdatePassword);
        }

        /// <summary>
        /// The outcome comes back through OnSignoutCompleted and is re-raised as SignOutCompleted
        /// on the dispatcher thread.
        /// </summary>
        public void DeleteAccount()
        {
            NoaEngine.Instance.SignOutCompleted += OnSignoutCompleted;
            NoaEngine.Instance.SignOut(true);
        }

        private void OnSignoutCompleted(ErrorData error)
        {
            // Unsubscribing first means that sign-outs started elsewhere later are not reported
            // through this model.
            NoaEngine.Instance.SignOutCompleted -= OnSignoutCompleted;
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (SignOutCompleted != null)
                {
                    SignOutCompleted(error);
                }
            });
        }

        /// <summary>
        /// Localizes strings of UI elements
        /// </summary>
        internal void LocalizeUpdatePasswordUIForNokiaAccount()
        {
            // String.Format places the service name string into the A169 title template; the IDP
            // variant uses the same template with IdpName.
            string sTitle = StringLibrary.A169;
            string serviceName = StringLibrary.A162;
            UpdatePasswordTitle = String.Format(sTitle, serviceName);
            IDPEmailFieldLabel = StringLibrary.A150;
            IdpPasswordFieldLabel = StringLibrary.A155;
            IDPEmailField = NoaEngine.Instance.SignedInUser;
            IsForgotPasswordEnabled = true;
        }

        internal void LocalizeUpdatePasswordUIForIDP()
        {
            // Every IDP string is built from IdpName. The forgot-password option is turned off
            // here, while the Nokia account layout turns it on.
            UpdatePasswordTitle = String.Format(StringLibrary.A169, IdpName);
            IDPEmailFieldLabel = String.Format(StringLibrary.A151, IdpName);
            IdpPasswordFieldLabel = String.Format(StringLibrary.A152, IdpName);
            IsForgotPasswordEnabled = false;
            IDPEmailField = NoaEngine.Instance.SignedInUser;
        }

        /// <summary>
        /// Clears only the password and leaves the busy flags alone. The work is queued on the
        /// dispatcher, so this can be called from a non-UI thread.
        /// </summary>
        internal void ResetViewModel()
        {
            /// DEF-QL178
            /// Clearing out password
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                Password = string.Empty;
            });
        }

        /// <summary>
        /// Resets UI elements 
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            // Pass true when calling from a background thread, such as an engine callback, so the
            // bound properties change on the UI thread.
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(ResetUiElementsPrivate);
            }
            else
            {
                ResetUiElementsPrivate();

            }
        }

        #endregion

        #region private methids
        /// <summary>
        /// Resets UI elements 
        /// Should be called from dispatcher thread
        /// </summary>
        private void ResetUiElementsPrivate()
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            // Unlike ResetUiElementsInDispatcher, this also clears the typed password.
            Password = string.Empty;
        }

        private void UpdatePasswordResponseHandler(ErrorData data)
        {
            ErrorStatus errorCode;
            /// Unsubscribe from validation completed event of engine
            NoaEngine.Instance.PasswordValidationCompleted -= UpdatePasswordResponseHandler;

            // On error the busy flags are cleared but the password is kept. HandleError shows a
            // specific message for known codes; any other code goes on to HandleGenericError.
            if (data != null)
            {
                ResetUiElementsInDispatcher();
                errorCode = data.ClientErrorCode();
                if (!HandleError(errorCode))
                {
                    HandleGenericError(errorCode, true, false);
                }
            }
            // Runs on both success and failure. Because it is queued after the reset above,
            // subscribers see the busy state already cleared on the error path.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                OperationCompletedEvent(data);
            });
        }

        /// <summary>
        /// Clears only the overlay and busy flags, so the user's typed password survives a failed
        /// attempt.
        /// </summary>
        private void ResetUiElementsInDispatcher()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                IsOperationInProgress = false;
                IsOverlayCanvasVisible = false;
            });
        }

        /// <summary>
        /// Used for Data binding support
        /// </summary>
        /// <param name="propertyName">
        /// Name of property to notify change
        /// </param>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This function Handles error received
        /// </summary>
        /// <param name="error">Error status received</param>
        /// <returns>true if error handling is success</returns>
        private bool HandleError(ErrorStatus error)
        {
            // Returns true only for codes that get a specific message, and then queues that
            // message. E_NOT_AUTHORIZED has its own pair of strings, while invalid message format
            // and invalid credentials share one. For example, E_INVALID_CREDENTIALS shows
            // A125/A124 and returns true, so the caller skips HandleGenericError. Any other code
            // shows nothing here and returns false.
            bool success = true;
            string sTitle = String.Empty;
            string sMessage = String.Empty;
            switch (error) 
            {
                case ErrorStatus.E_NOT_AUTHORIZED:
                    sMessage = StringLibrary.A128;
                    sTitle = StringLibrary.A127;
                    break;
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_INVALID_CREDENTIALS:
                    sMessage = StringLibrary.A125;
                    sTitle = StringLibrary.A124;
                    break;
                default:
                    success = false;
                    break;
            }
            if (success)
            {
                NotifyUserInDispatcher(sMessage, sTitle);
            }
            return success;
        }
 
        #endregion
    }
}
