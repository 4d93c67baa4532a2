#define ENABLE_NAC_LOGGING

using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Data;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Noa.Sdk.Localization;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// This class acts as a ViewModel for 
    /// SignIn screen
    /// </summary>
    public class SignInViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Username to be set to Nokia Id textbox.
        /// </summary>
        public string Username
        {
            get
            {
                return _sSignInNormalUser;
            }
            set
            {
                _sSignInNormalUser = value;
                NotifyPropertyChanged("Username");

            }
        }

        /// <summary>
        /// To Hide or Show password.
        /// </summary>
        public bool IsShowPasswordEnabled
        {
            get
            {
                return _bIsShowPasswordEnabled;
            }
            set
            {
                _bIsShowPasswordEnabled = value;
                NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        /// <summary>
        /// Password to be set to password textbox.
        /// </summary>
        public string Password
        {
            get
            {
                return _sSignInNormalPassword;
            }
            set
            {
                _sSignInNormalPassword = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// This property and IsResetPasswordOpened do not raise PropertyChanged, so bound controls
        /// do not see later changes.
        /// </summary>
        public string FocussedFieldName
        {
            get { return sNameOfFocussedField; }
            set { sNameOfFocussedField = value; }
        }

        public bool IsResetPasswordOpened
        {
            get { return sIsResetPasswordOpened; }
            set { sIsResetPasswordOpened = value; }
        }

        /// <summary>
        /// Stored on the engine singleton, so the value is shared with every other view model that
        /// reads it.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get { return NoaEngine.Instance.NeedsTosAcceptance; }
            set
            {
                NoaEngine.Instance.NeedsTosAcceptance = value;
            }
        }

        private string sNameOfFocussedField;

        private bool sIsResetPasswordOpened;
        public event PropertyChangedEventHandler PropertyChanged;
        internal event NoaGenericResponseHandler SignInCompleted;
        internal event NoaGenericResponseHandler ConsentVariantRetreivalCompleted;

        private bool _bIsShowPasswordEnabled;
        private string _sSignInNormalPassword;
        private string _sSignInNormalUser;
        #region public methods

        /// <summary>
        /// This function will initiate SignIn operation
        /// called when user clicks on 'continue' button in UI
        /// Calls NoaEngine's SignIn function and raises
        /// SignInCompleted when the operation is done.
        /// If sign in fails, an appropriate error message 
        /// is shown to user.
        /// </summary>
        internal void SignIn()
        {
            // The progress flags set here are cleared only by ResetUiElementsPrivate, which runs
            // from SignInResponsehandle on failure or from the caller's own ResetUiElements call.
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            try
            {
                // Subscribe before calling SignIn so a completion raised during the call is still
                // received. The handler removes itself on the first response, so each SignIn
                // leaves no subscription behind.
                NoaEngine.Instance.SignInCompleted += SignInResponsehandle;
                // A null Username throws here and is handled by the general catch below.
                NoaEngine.Instance.SignIn(Username.Trim(), Password);
            }

            ///Sign In by sending invalid username with space,
            ///scenario handling for trimmed operations
            ///Addressing DEF-QL325
            catch (ArgumentException)
            {
                Debug.WriteLine("SignIn has invalid request for message");
                // Failures are routed through the normal response handler so the subscription is
                // removed and SignInCompleted still fires, just as it does for a service error.
                SignInResponsehandle(new ErrorData("invalidMessageFormat", String.Empty, String.Empty), null);
            }
            catch (Exception e)
            {
                // Shown directly on the calling thread, before the handler queues its own error
                // handling.
                MessageBox.Show(e.Message.ToString());
                SignInResponsehandle(new ErrorData("invalidMessageFormat", String.Empty, String.Empty), null);
            }
        }

        /// <summary>
        /// Function to initiate retreive consent variant type operation via NAC.
        /// This operation is initiated as a preceeding operation to sign in.
        /// This operation failure or success does not effect sign in happening.
        /// In Case of failure, consent type defaults to pre-ticked
        /// 
        /// Called when user clicks on 'continue' button in UI
        /// </summary>
        internal void RetreiveConsentVariantType()
        {
            // Only the overlay is shown here, not the progress indicator. ConsentInfoResponseEvent
            // hides it whether the lookup succeeds or fails.
            IsOverlayCanvasVisible = true;
            NoaEngine.Instance.ConsentVariantRetreivalCompleted += ConsentInfoResponseEvent;
            NoaEngine.Instance.RetreiveConsentVariantType();
        }

        /// <summary>
        /// Function to Reset Progress Indicator and Page Overlay Canvas
        /// </summary>
        /// <param name="runInDispatcher">
        /// true - to switch resetting in dispatcher thread
        /// </param>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearPassword = true)
        {
            if (runInDispatcher)
            {
                // Bound properties must change on the UI thread. Pass true when calling from an
                // engine callback.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ResetUiElementsPrivate(clearPassword);
                });
            }
            else
            {
                ResetUiElementsPrivate(clearPassword);

            }
        }

        /// <summary>
        /// To receive the SignIn Data
        /// </summary>
        /// <param name="data">Error if there is any</param>
        /// <param name="responsedata">Data we get after SignIn</param>
        private void SignInResponsehandle(ErrorData data, Nokia.Noa.Sdk.Interface.Account responsedata)
        {
            ErrorStatus errorCode;
            NoaEngine.Instance.SignInCompleted -= SignInResponsehandle;
            if (data != null)
            {
                // Errors that HandleError recognises keep the typed password so the user can
                // correct it. Any other error clears it and falls back to the generic error
                // display.
                errorCode = data.ClientErrorCode();
                if (!HandleError(errorCode))
                {
                    ResetUiElements(true);
                    HandleGenericError(errorCode, true, false);
                }
                else
                {
                    ResetUiElements(true, false);
                }
            }

            // Raised on the UI thread for both outcomes, with null data meaning success. It is
            // queued after the UI reset above, so listeners see the overlay already hidden.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (SignInCompleted != null)
                {
                    SignInCompleted(data);
                }
            });
        }

        /// <summary>
        /// Resets UI elements 
        /// Should be called from dispatcher thread
        /// </summary>
        private void ResetUiElementsPrivate(bool clearPassword = true)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            if (clearPassword)
            {
                Password = string.Empty;
            }
        }

        /// <summary>
        /// Responsible to update the data after hitting/making
        /// Get_Consent Variant
        /// </summary>
        /// <param name="data">Error data if there is any</param>
        /// <param name="responsedata">Data to be updated</param>
        private void ConsentInfoResponseEvent(ErrorData data, SingleMarketingConsentData responsedata)
        {

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // Failed / Timeout response from service - no error message will be displayed to the user
                IsOverlayCanvasVisible = false;

                // On any error the consent default is Preticked and responsedata is never read. On
                // success it comes from the service response.
                ConsentTypeValue = data != null ? ConsentType.Preticked : responsedata.ConsentQueryVariant;
                if (ConsentVariantRetreivalCompleted != null)
                {
                    ConsentVariantRetreivalCompleted(data);
                }
            });

            // Removed on the calling thread, so the subscription is gone before the queued update
            // runs.
            NoaEngine.Instance.ConsentVariantRetreivalCompleted -= ConsentInfoResponseEvent;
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
        private bool HandleError(ErrorStatus error, ErrorData errData = null)
        {
            // Returns true only for the codes listed here, after queuing a message and logging.
            // For every other code, nothing is shown and the caller must report the error.
            bool success = true;
            string sTitle = String.Empty;
            string sMessage = String.Empty;
            switch (error)
            {
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                    sMessage = StringLibrary.A125;
                    sTitle = StringLibrary.A124;
                    NacLogger.Log("use_pserrsgnin", null);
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
