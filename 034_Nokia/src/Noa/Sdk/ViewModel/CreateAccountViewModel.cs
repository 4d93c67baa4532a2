/*
 * Drives the account-creation form for the SDK's sign-up flow. CreateAccount builds a
 * RegistrationData from the bound fields, subscribes a one-shot handler to
 * NoaEngine.Instance.RegistrationCompleted and starts the request. The handler unsubscribes itself
 * and maps the returned ErrorStatus to a user message, first through HandleError and then through
 * HandleGenericError. It then decides whether to reset the overlay and clear the password, and
 * finally raises RegistrationCompleted on the UI dispatcher. The flags _isCaptchaTextSet and
 * _displayMessage carry state from the request and from HandleError into that handler.
 */
using System;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Localization;
using System.ComponentModel;
using System.Windows;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// Most bound properties raise PropertyChanged through NotifyPropertyChanged, so the view
    /// refreshes after each assignment.
    /// </summary>
    public class CreateAccountViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region PrivateMembers

        bool _isShowPasswordEnabled;
        string _password;
        string _username;
        bool _isSmcCheckBoxChecked;
        bool _tipsOpened;
        /// <summary>
        /// Set on each CreateAccount call; it decides whether a captcha error counts as handled in
        /// HandleError.
        /// </summary>
        bool _isCaptchaTextSet;
        string _focussedFieldName;
        /// <summary>
        /// Written by every HandleError call and read right afterwards as the display flag for
        /// HandleGenericError.
        /// </summary>
        bool _displayMessage;
        DateTime? _userDateOfBirth;
        private bool _isCaptchaOpened;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised with the response ErrorData, which is null on success, for the hosting
        /// application.
        /// </summary>
        internal event NoaGenericResponseHandler RegistrationCompleted;

        #endregion

        #region PublicMembers

        public bool IsShowPasswordEnabled
        {
            get { return _isShowPasswordEnabled; }
            set
            {
                _isShowPasswordEnabled = value;
                NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        public string UserName
        {
            get { return _username; }
            set
            {
                _username = value;
                NotifyPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Unlike most properties here, this setter raises no PropertyChanged, so bindings do not
        /// see changes.
        /// </summary>
        public bool IsTipsOpened
        {
            get { return _tipsOpened; }
            set
            {
                _tipsOpened = value;
            }
        }

        public DateTime? UserDateOfBirth
        {
            get { return _userDateOfBirth; }
            set
            {
                _userDateOfBirth = value;
                NotifyPropertyChanged("UserDateOfBirth");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Round-trips Password through NoaCryptor with the inherited Key, and setting it replaces
        /// Password with the decrypted text.
        /// </summary>
        public string PasswordEncrypted
        {
            get
            {
                return NoaCryptor.Encrypt(Password, Key);
            }

            set
            {
                Password = NoaCryptor.Decrypt(value, Key);
            }
        }

        public bool IsSmcCheckBoxChecked
        {
            get { return _isSmcCheckBoxChecked; }
            set
            {
                _isSmcCheckBoxChecked = value;
                NotifyPropertyChanged("IsSmcCheckBoxChecked");
            }
        }

        public string FocussedFieldName
        {
            get { return _focussedFieldName; }
            set { _focussedFieldName = value; }
        }

        /// <summary>
        /// Set by the view when the captcha is shown; HandleError and the response handler branch
        /// on it, and it raises no notification.
        /// </summary>
        public bool IsCaptchaOpened
        {
            get { return _isCaptchaOpened; }
            set { _isCaptchaOpened = value; }
        }

		/// <summary>
		/// Write-only; the value goes straight to the shared MasterViewModelInfo, where
		/// E_USERNAME_RESERVED stores the attempted user name.
		/// </summary>
		internal string UserExistsEmail
        {
            set { MasterViewModelInfo.UserExistsEmail = value; }
        }
        #endregion

        #region InternalMethods
        /// <summary>
        /// Starts with no date of birth, so SetUserData sends a null DateOfBirth until the user
        /// picks one.
        /// </summary>
        internal CreateAccountViewModel()
        {
            UserDateOfBirth = null;
        }

        /// <summary>
        /// Shows the busy overlay before the engine call; the response handler or ResetUiElements
        /// hides it again.
        /// </summary>
        internal void CreateAccount(
            bool smcStatus,
            string captchaText = null)
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            _isCaptchaTextSet = !string.IsNullOrEmpty(captchaText);

            // A new subscription is added on each call and removed by CreateAccountResponseHandler
            // when the response arrives.
            NoaEngine.Instance.RegistrationCompleted +=
                new NoaAuthenticationHandler(CreateAccountResponseHandler);
            NoaEngine.Instance.CreateAccount(SetUserData(smcStatus, captchaText));
        }

        /// <summary>
        /// Resets the UI elements based on the authentication response
        /// </summary>
        /// <param name="runInDispatcher">Indicates whether the UI elements need to be reset in UI context</param>
        internal void ResetUiElements(
            bool runInDispatcher = false, 
            bool clearData = true)
        {
            // Pass true when called off the UI thread, because the reset assigns bound properties.
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsPrivate(clearData));
            }
            else
            {
                ResetUiElementsPrivate(clearData);
            }
        }

       

        #endregion

        #region PrivateMethods
      
        /// <summary>
        /// Sets the user data
        /// </summary>
        /// <returns>returns user data populated</returns>
        private RegistrationData SetUserData(
            bool SmcStatus, 
            string captchaText = null)
        {
            RegistrationData data = new RegistrationData();

            string dob = null;
            // Formats as year-month-day with two-digit month and day, e.g. 7 March 2001 gives
            // "2001-03-07"; the year is not padded.
            if (UserDateOfBirth != null)
            {
                dob = UserDateOfBirth.Value.Year +
                 "-" + (UserDateOfBirth.Value.Month < 10 ? ("0" + UserDateOfBirth.Value.Month) : UserDateOfBirth.Value.Month.ToString()) +
                  "-" + (UserDateOfBirth.Value.Day < 10 ? ("0" + UserDateOfBirth.Value.Day) : UserDateOfBirth.Value.Day.ToString());
            }

            UserDataInput userData = new UserDataInput()
            {
                Email = UserName,
                Password = Password,
                DateOfBirth = dob
            };

            data.UserData = userData;

            // Marketing consent is granted either by the checkbox or by implicit consent; both the
            // email and mobile options get the same value.
            bool value = (SmcStatus || ConsentTypeValue == ConsentType.Implicit);

            // The initializer overwrites both constructor arguments, so each option ends up as
            // bool.ToString(), "True" or "False".
            MarketingUserOptionsData marketingData =
                                    new MarketingUserOptionsData("false", "false")
                                    {
                                        email = (value).ToString(),
                                        mobile = (value).ToString()
                                    };

            data.MarketingInfo = marketingData;
            data.ServiceId = "OneConsent";
            data.CaptchaText = captchaText;

            return data;
        }

        private void CreateAccountResponseHandler(ErrorData data, Account accountData)
        {
            // A new delegate with the same target and method removes the subscription made in
            // CreateAccount.
            NoaEngine.Instance.RegistrationCompleted -=
                                   new NoaAuthenticationHandler(CreateAccountResponseHandler);
            bool notify = true;
            bool clearData = true;

            // Null data means success and skips straight to the dispatched callback, with no UI
            // reset here.
            if (data != null)
            {
                // I/O errors get no message and no reset; only the callback runs.
                if (false == data.IsIOError())
                {
                    bool dobSyntaxError = false;
                    ErrorStatus status = data.ClientErrorCode();
                    // Under-age registration shows its own message and raises
                    // RegistrationCompleted directly, returning before the reset and the
                    // dispatched callback below.
                    if (status == ErrorStatus.E_MINOR_REGISTRATION_NOT_ALLOWED)
                    {
                        NacLogger.Log("use_regfdob");
                        NotifyUserInDispatcher(StringLibrary.A245, StringLibrary.A100);
                        if (null != RegistrationCompleted)
                        {
                            RegistrationCompleted(data);
                        }
                        return;
                    }

                    // A weak password gets no message here, but the reset and callback below still
                    // run.
                    if (data.MapInternalErrorCode() == InternalErrorCode.E_WEAK_PASSWORD)
                    {
                        // Just pass on the weak password error back to the submitter. They can handle it.
                    }
                    else 
                    {
                        if (ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR == status)
                        {
                            // Tells a bad date of birth apart from other attribute syntax errors
                            // by searching the server's error text.
                            dobSyntaxError = data.ErrorText.Contains("dateOfBirth");
                        }

                        // When HandleError does not recognise the status, or declines a captcha
                        // error because no captcha text was sent, the generic handler takes over
                        // with the flag HandleError left behind.
                        if (false == HandleError(status, dobSyntaxError))
                        {
                            HandleGenericError(status, _displayMessage);
                        }
                    }

                    // These statuses keep the overlay and data as they are so the captcha step can
                    // be retried.
                    if (ErrorStatus.E_CAPTCHA_ERROR == status ||
                        ErrorStatus.E_SERVICETAG_ERROR == status ||
                        ErrorStatus.E_INVALID_MESSAGE_FORMAT == status)
                    {
                        notify = false;
                    }
                    else if(IsCaptchaOpened)
                    {
                        // While the captcha is open the password is kept so the user can resubmit.
                        clearData = false;
                    }
                    if (notify)
                    {
                        ResetUiElements(true, clearData);
                    }
                }
            }

            // invoke the application specific callback
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Runs on the UI thread for both success and handled errors.
                if (null != RegistrationCompleted)
                {
                    RegistrationCompleted(data);
                }
            });
        }

        /// <summary>
        /// Actual implementation responsible for resetting the UI elements
        /// </summary>
        private void ResetUiElementsPrivate(bool clearData)
        {
            // Only the password is cleared; user name, date of birth and checkbox stay filled in.
            if (clearData)
            {
                Password = string.Empty;
            }
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false; ;
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool HandleError(ErrorStatus error, bool dobSyntaxError = false)
        {
            // Reset to true on each call; only the captcha branches turn it off.
            _displayMessage = true;
            bool HasError = true;
            string wrongInput = string.Empty;
            string alertMessage = string.Empty;
            switch (error)
            {
                case ErrorStatus.E_CAPTCHA_ERROR:
                case ErrorStatus.E_SERVICETAG_ERROR:
                    alertMessage = StringLibrary.A263;
                    wrongInput = StringLibrary.A101;
                    // With no captcha text sent, a captcha error is not shown here, e.g. the first
                    // submission, and falls through to the generic handler.
                    HasError = _isCaptchaTextSet;
                    _displayMessage = false;
                    NacLogger.Log("use_regfcap");
                    break;
                case ErrorStatus.E_INVALID_EMAIL_ADDRESS:
                    wrongInput = StringLibrary.A125;
                    alertMessage = StringLibrary.A124;
                    break;
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                    // With the captcha open these statuses are reported as a captcha failure;
                    // otherwise as a bad email address.
                    if (IsCaptchaOpened)
                    {
                        alertMessage = StringLibrary.A263;
                        wrongInput = StringLibrary.A101;
                        HasError = _isCaptchaTextSet;
                        _displayMessage = false;
                        NacLogger.Log("use_regfcap");
                    }
                    else
                    {
                        wrongInput = StringLibrary.A125;
                        alertMessage = StringLibrary.A124;
                    }
                    break;
                case ErrorStatus.E_ATTRIBUTE_SYNTAX_ERROR:
                    if (true == dobSyntaxError)
                    {
                        alertMessage = StringLibrary.A114;
                        wrongInput = StringLibrary.A254;
                        NacLogger.Log("use_regfdob");
                    }
                    else
                    {
                        wrongInput = StringLibrary.A104;
                        alertMessage = StringLibrary.A103;
                    }
                    break;
				case ErrorStatus.E_SMS_SENDING_FAILED:
                case ErrorStatus.E_EMAIL_SENDING_FAILED:							
				    wrongInput = StringLibrary.A102;
                    alertMessage = StringLibrary.A100;
                    break;
                case ErrorStatus.E_USERNAME_RESERVED:
				    // A reserved user name gets no message here; the name is stored and the
				    // generic handler deals with the status.
				    UserExistsEmail = UserName;
                    HasError = false;
                    break;
                // Unlisted statuses return false so the caller uses HandleGenericError.
                default:
                    HasError = false;
                    break;
            }

            // Only recognised errors show a message here, with the pair of strings chosen above.
            if (HasError)
            {
                NotifyUserInDispatcher(wrongInput, alertMessage);
            }

            return HasError;
        }
        #endregion
    }
}
