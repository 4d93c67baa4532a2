using System;
using System.ComponentModel;
using System.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Utilities;
using Microsoft.Phone.Info;
using Nokia.Noa.Sdk.Localization;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;
using System.Windows;

#if WINDOWS_PHONE_80
using Windows.Storage;
#endif

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// This class provides manages the SecurityCheckViewModel business logic. 
    /// </summary>
    public class SecurityCheckViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Notifies clients that a property value has changed. This will fire data bindings in order to update related client XAML UI elements.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies clients that the RetrieveCaptcha was completed
        /// </summary>
        internal event NoaGenericResponseHandler RetrieveCaptchaCompleted;

        /// <summary>
        /// Gets or sets Captcha Text Received from Server 
        /// </summary>
        public string CaptchaText
        {
            get
            {
                return _captchaText;
            }
            set
            {
                _captchaText = value;
                this.NotifyPropertyChanged("CaptchaText");
            }
        }
        
        /// <summary>
        /// Gets or sets Captcha Image Received from Server 
        /// </summary>
        public BitmapImage CaptchaImage
        {
            get
            {                                
                if (_captchaImage != null || ImageDataString == null)
                {
                    return _captchaImage;
                }
                else
                {
                    // convert from base 64 string to image
                    byte[] imageArray = System.Convert.FromBase64String(ImageDataString);
                    MemoryStream memoryStream = new MemoryStream(imageArray);
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.SetSource(memoryStream);
                    return bitmap;
                }                
            }
            set
            {
                _captchaImage = value;
                this.NotifyPropertyChanged("CaptchaImage");
            }
        }

        internal string ImageDataString
        {
            get
            {
                return _imageDataString;
            }
            set
            {
                _imageDataString = value;
            }
        }

        /// <summary>
        /// Gets or sets whether captcha text input field is enabled
        /// </summary>
        public bool IsCaptchaTextEnabled
        {
            get
            {
                return _isCaptchaTextEnabled;
            }
            set
            {
                _isCaptchaTextEnabled = value;
                this.NotifyPropertyChanged("IsCaptchaTextEnabled");
            }
        }

        public string FocussedFieldName { get; set; }
        /// <summary>
        /// Gets or sets whether SMC checkbox is checked
        /// </summary>
        public bool IsSmcCheckBoxChecked
        {
            get
            {
                return _isSmcCheckBoxChecked;
            }
            set
            {
                _isSmcCheckBoxChecked = value;
                this.NotifyPropertyChanged("IsSmcCheckBoxChecked");
            }
        }

        /// <summary>
        /// Gets or sets value indicating if the tips has been opened
        /// </summary>
        public bool IsTipsOpened
        {
            get
            {
                return _tipsOpened;
            }
            set
            {
                _tipsOpened = value;
            }
        }
                
        /// <summary>
        /// Initiates and invokes the retrieve Captcha API
        /// </summary>
        internal void RetrieveCaptcha()
        {
            // show operation in progress items
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            // Subscribe to events
            NoaEngine.Instance.CaptchaResponseImageCompleted += new CaptchaResponseHandler(CaptchaResponseImageCompleted);

            NoaEngine.Instance.RetrieveCaptcha();
        }

        /// <summary>
        /// This function is responsible for re-setting UI Elements on this screen
        /// </summary>
        /// <param name="runInDispatcher">Optional parameter for putting the UI reset in Dispatcher queue</param>
        /// <param name="clearFields">Optional parameter for clearing of text fields</param>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearFields = true)
        {
            if (runInDispatcher)
            {                
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsPrivate(clearFields));
            }
            else
            {
                ResetUiElementsPrivate(clearFields);
            }
        }
        /// <summary>
        /// Private event handler for the CaptchaResponseImageCompleted event
        /// </summary>
        /// <param name="error">Error response from the API in case of any errors</param>
        /// <param name="data">Captcha Raw image data</param>
        private void CaptchaResponseImageCompleted(ErrorData error, byte[] data)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // remove event listener
                NoaEngine.Instance.CaptchaResponseImageCompleted -= new CaptchaResponseHandler(CaptchaResponseImageCompleted);

                if (error != null)
                {                    
                    // Map Internal Error Code to Client Error Code
                    ErrorStatus errorStatus = error.ClientErrorCode();

                    if (HandleError(errorStatus) == false)
                    {
                        HandleGenericError(errorStatus, true, false);
                    }

                    this.CaptchaText = string.Empty;
                    this.ResetUiElements(true, false);
                }
                else
                {                    
                    MemoryStream memoryStream = new MemoryStream(data);
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.SetSource(memoryStream);

                    this.CaptchaImage = bitmap;
                    this.ImageDataString = System.Convert.ToBase64String(data);
                    this.IsCaptchaTextEnabled = true;
                    
                    this.ResetUiElements(true, false);
                }

                // Notify client
                if (RetrieveCaptchaCompleted != null)
                {
                    RetrieveCaptchaCompleted(error);
                }
            });
        }

        /// <summary>
        /// Re-sets UI elements
        /// </summary>
        /// <param name="clearFields">Optional parameter for clearing of text fields</param>
        private void ResetUiElementsPrivate(bool clearFields)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            CaptchaText = string.Empty;
            if (clearFields)
            {
                CaptchaImage = null;
                IsCaptchaTextEnabled = false;                
            }
        }

        /// <summary>
        /// Notify UI that something has changed
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != this.PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }        

        /// <summary>
        /// Handle error raised by NOA API
        /// </summary>
        /// <param name="error">Error status</param>
        /// <returns>returns true if error handling was successful or false otherwise</returns>
        private bool HandleError(ErrorStatus error)
        {
            bool returnValue = true;
            string message = string.Empty;
            string caption = string.Empty;

            switch (error)
            {
                case ErrorStatus.E_CAPTCHA_ERROR:
                    caption = StringLibrary.A263;
                    message = StringLibrary.A101;
                    break;
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                    message = StringLibrary.A125;
                    caption = StringLibrary.A124;
                    break;                
                default:
                    returnValue = false;
                    break;
            }

            if (returnValue)
            {
                // Notify client            
                NotifyUserInDispatcher(message, caption, false);
            }

            return returnValue;
        }

        private BitmapImage _captchaImage;

        private string _imageDataString;

        private string _captchaText;

        private bool _isCaptchaTextEnabled;

        private bool _isSmcCheckBoxChecked;

        private bool _tipsOpened;
    }
}
