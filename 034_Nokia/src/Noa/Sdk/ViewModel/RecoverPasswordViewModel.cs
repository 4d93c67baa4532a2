/*
 * Backs the password-recovery form, where the user gives an email address or mobile number plus
 * captcha text. RecoverPassword picks the identifier by which field is visible, subscribes a
 * one-shot handler to NoaEngine.Instance.PasswordRecoveryCompleted and starts the request; the
 * handler unsubscribes, maps errors to messages and raises RecoverPasswordCompleted on the UI
 * dispatcher. RetrieveCaptcha follows the same subscribe, call and unsubscribe pattern for the
 * captcha image. It keeps both a BitmapImage and a Base64 copy of the bytes so the image can be
 * rebuilt later. HandleError sets _displayMessage, which the response handler reads for the
 * generic fallback.
 */
using System;
using System.Windows.Media.Imaging;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Localization;
using System.IO;
using System.Windows;
using Nokia.Noa.Sdk.Utilities.NAC;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// The busy flags IsOverlayCanvasVisible and IsOperationInProgress are set here and cleared
    /// through ResetUiElements.
    /// </summary>
    public class RecoverPasswordViewModel : ViewModelBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region PrivateMembers
        string _email;
        string _mobile;
        bool _isEmailVisible;
        bool _isMobileVisible;
        string _focussedFieldName;
        /// <summary>
        /// Written by HandleError and read immediately afterwards by
        /// RecoverPasswordResponseHandler.
        /// </summary>
        bool _displayMessage;
        BitmapImage _captchaImage;
        /// <summary>
        /// Base64 copy of the last captcha bytes, used by CaptchaImage when no image object is
        /// cached.
        /// </summary>
        string _imageDataString;
        string _captchaText;
        bool _isCaptchaTextEnabled;
        #endregion

        #region PublicMembers

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on the UI dispatcher with the recovery response's ErrorData, null on success.
        /// </summary>
        internal event NoaGenericResponseHandler RecoverPasswordCompleted;

        /// <summary>
        /// Raised on the UI dispatcher after each captcha download, with null error on success.
        /// </summary>
        internal event NoaGenericResponseHandler RetrieveCaptchaCompleted;

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                NotifyPropertyChanged("Email");
            }
        }

        public string Mobile
        {
            get { return _mobile; }
            set
            {
                _mobile = value;                
                NotifyPropertyChanged("Mobile");
            }
        }
        public bool IsEmailVisible
        {
            get { return _isEmailVisible; }
            set
            {
                _isEmailVisible = value;
                NotifyPropertyChanged("IsEmailVisible");
            }
        }

        /// <summary>
        /// The notification uses this exact property name, so bindings must use the same spelling.
        /// </summary>
        public bool IsMobileVisibie
        {
            get { return _isMobileVisible; }
            set
            {
                _isMobileVisible = value;
                NotifyPropertyChanged("IsMobileVisibie");
            }
        }

        public string FocussedFieldName
        {
            get { return _focussedFieldName; }
            set { _focussedFieldName = value; }
        }

        public string CaptchaText
        {
            get
            {
                return _captchaText;
            }
            set
            {
                _captchaText = value;
                NotifyPropertyChanged("CaptchaText");
            }
        }

        public BitmapImage CaptchaImage
        {
            get
            {
                // With no cached image, every read rebuilds one from ImageDataString, if any, and
                // does not store it. Malformed text makes Convert.FromBase64String throw.
                if (null == _captchaImage && null != ImageDataString)
                {
                    byte[] data = Convert.FromBase64String(ImageDataString);
                    MemoryStream streamData = new MemoryStream(data);
                    BitmapImage image = new BitmapImage();
                    image.SetSource(streamData);
                    
                    return image;
                }
                else
                {
                    return _captchaImage;
                }
            }
            set
            {
                _captchaImage = value;
                NotifyPropertyChanged("CaptchaImage");
            }
        }

        internal string ImageDataString
        {
            get { return _imageDataString; }
            set { _imageDataString = value; }
        }

        public bool IsCaptchaTextEnabled
        {
            get
            {
                return _isCaptchaTextEnabled;
            }

            set
            {
                _isCaptchaTextEnabled = value;
                NotifyPropertyChanged("IsCaptchaTextEnabled");
            }
        }
        #endregion
      
        #region InternalMethods

        /// <summary>
        /// Sends the email when that field is visible, else the mobile number; with neither visible
        /// the user name is null.
        /// </summary>
        internal void RecoverPassword()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;
            
            string userName = null;
            if(IsEmailVisible)
            {
                userName = Email;
            }
            else if (IsMobileVisibie)
            {
                userName = Mobile;
            }

            // Subscribed once per call and removed again in RecoverPasswordResponseHandler.
            NoaEngine.Instance.PasswordRecoveryCompleted +=
                new NoaGenericResponseHandler(RecoverPasswordResponseHandler);
            NoaEngine.Instance.RecoverPassword(userName, CaptchaText);
        }

        internal void ResetUiElements(bool runInDispatcher = false, bool clearData = true)
        {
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

        private void ResetUiElementsPrivate(bool clearData)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;

            // Clearing also empties the captcha text, so a new captcha answer is needed after a
            // full reset.
            if (clearData)
            {
                Email = string.Empty;
                Mobile = string.Empty;                
                CaptchaText = string.Empty;
            }
        }

        private void RecoverPasswordResponseHandler(ErrorData error)
        {
            bool notify = true; 
            bool clearData = true;
            // Removing with an equal delegate undoes the subscription made in RecoverPassword.
            NoaEngine.Instance.PasswordRecoveryCompleted -=
                new NoaGenericResponseHandler(RecoverPasswordResponseHandler);

            // Null error means success: no message, and the reset below clears the form.
            if (error != null)
            {
                ErrorStatus status = error.ClientErrorCode();
                if(false == HandleError(status))
                {
                    HandleGenericError(status, _displayMessage);
                }

                // These statuses leave the overlay and input in place so the user can retry, for
                // example with a new captcha.
                if (ErrorStatus.E_CAPTCHA_ERROR == status ||
                    ErrorStatus.E_SERVICETAG_ERROR == status ||
                    ErrorStatus.E_INVALID_MESSAGE_FORMAT == status ||
                    ErrorStatus.E_UNKNOWN_ERROR ==status)
                {
                    notify = false;
                }
            }

            if (notify)
            {
                ResetUiElements(clearData);
            }

            // invoke the application specific callback
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Runs on the UI thread whatever the outcome.
                if (null != RecoverPasswordCompleted)
                {
                    RecoverPasswordCompleted(error);
                }
            });
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private bool HandleError(ErrorStatus error)
        {
            // Starts true each call; only the captcha branch turns it off before the generic
            // fallback.
            _displayMessage = true;
            bool HasError = true;
            string wrongInput = string.Empty;
            string alertMessage = string.Empty;
            switch (error)
            {
                case ErrorStatus.E_INVALID_EMAIL_ADDRESS:
                case ErrorStatus.E_INAVLID_PHONE_NUMBER:
                    alertMessage = StringLibrary.A107;
                    // The message names the field the user actually filled, mobile or email.
                    wrongInput = _isMobileVisible ? StringLibrary.A109 : StringLibrary.A108;
                    break;
                case ErrorStatus.E_CAPTCHA_ERROR:
                case ErrorStatus.E_SERVICETAG_ERROR:
                    alertMessage = StringLibrary.A263;
                    wrongInput = StringLibrary.A101;
                    // A captcha error still shows its message here, but a later generic fallback
                    // would be told not to display.
                    _displayMessage = false;
                    NacLogger.Log("use_caperrstpwd");
                    break;
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                    wrongInput = StringLibrary.A125;
                    alertMessage = StringLibrary.A124;
                    break;
                case ErrorStatus.E_SMS_SENDING_FAILED:
                case ErrorStatus.E_EMAIL_SENDING_FAILED:					
                    wrongInput = StringLibrary.A102;
                    alertMessage = StringLibrary.A100;
                    break;
                default:	
                    // Unlisted statuses, including E_UNKNOWN_ERROR, fall back to
                    // HandleGenericError in the caller.
                    HasError = false;
                    break;
            }

            if (HasError)
            {
                NotifyUserInDispatcher(wrongInput, alertMessage);
            }

            return HasError;
        }

        /// <summary>
        /// Shows the overlay until CaptchaResponseImageCompleted resets it.
        /// </summary>
        internal void RetrieveCaptcha()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            // Removed inside the dispatched callback, so the handler stays attached until the UI
            // thread runs it.
            NoaEngine.Instance.CaptchaResponseImageCompleted +=
                new CaptchaResponseHandler(CaptchaResponseImageCompleted);
            NoaEngine.Instance.RetrieveCaptcha();
        }

        private void CaptchaResponseImageCompleted(ErrorData error, byte[] data)
        {
            // All work runs on the UI thread because it builds a BitmapImage and sets bound
            // properties.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                NoaEngine.Instance.CaptchaResponseImageCompleted -= CaptchaResponseImageCompleted;
                if (null != error)
                {
                    ErrorStatus status = error.ClientErrorCode();
                    if (false == HandleError(status))
                    {
                        // Here the generic fallback is always told to display, unlike in the
                        // recovery handler.
                        HandleGenericError(status, true);
                    }

                    // A failed download clears the typed answer but keeps email and mobile, as
                    // clearData is false.
                    CaptchaText = string.Empty;
                    ResetUiElements(true, false);
                }
                else
                {
                    // The bytes are decoded into a bitmap for display and also kept as Base64 so
                    // the image can be rebuilt when none is cached.
                    MemoryStream streamData = new MemoryStream(data);
                    BitmapImage image = new BitmapImage();
                    image.SetSource(streamData);

                    CaptchaImage = image;
                    ImageDataString = Convert.ToBase64String(data);
                    IsCaptchaTextEnabled = true;

                    ResetUiElements(true, false);
                }

                // invoke the application specific callback
                if (null != RetrieveCaptchaCompleted)
                {
                    // Reached after both branches, so the application hears about every captcha
                    // attempt.
                    RetrieveCaptchaCompleted(error);
                }
            });
        }
        #endregion
    }
}
