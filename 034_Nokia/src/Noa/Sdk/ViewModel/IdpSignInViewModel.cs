using System;
using System.ComponentModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Utilities;
using Microsoft.Phone.Info;
using Nokia.Noa.Sdk.Localization;
using System.Windows.Threading;
using System.Windows;

#if WINDOWS_PHONE_80
using Windows.Storage;
#endif

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// This class provides manages the IdpSignInControl business logic. 
    /// </summary>
    public class IdpSignInViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal IdpSignInViewModel()
        {
            // Clear last session data.
            ResetUiElements(true, true);
        }

        /// <summary>
        /// Notifies clients that a property value has changed. This will fire data bindings in order to update related client XAML UI elements.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies clients that the Sign In API call has been completed
        /// </summary>
        internal event NoaGenericResponseHandler SignInCompleted;

        /// <summary>
        /// Notifies clients that the Partner authentication API call has been completed
        /// </summary>
        internal event NoaGenericResponseHandler2<PartnerAuthenticationState> PartnerAuthenticationCompleted;
        
        /// <summary>
        /// Notifies clients that the consent variant retreival API call has been completed
        /// </summary>
        internal event NoaGenericResponseHandler ConsentVariantRetreivalCompleted;

        /// <summary>
        /// Gets or sets username
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                this.NotifyPropertyChanged("UserName");
            }
        }
             

        /// <summary>
        /// Gets or sets learn more link clicked
        /// </summary>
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
            
        /// <summary>
        /// Gets or sets password
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                this.NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Gets or sets the password field visibility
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
                this.NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        public string FocussedFieldName { get; set; }
        /// <summary>
        /// Gets a value indicating whether this instance needs terms of service acceptance.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance needs terms of service acceptance; otherwise, <c>false</c>.
        /// </value>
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

        /// <summary>
        /// Sign in with partner to NOA using validated username and password for the selected identity provider
        /// </summary>
        internal void SignInWithPartner()
        {
            IsOverlayCanvasVisible = true;
            IsOperationInProgress = true;

            // Subscribe to events
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponseHandler);
            NoaEngine.Instance.PartnerAuthenticationCompleted += new FederationResponseHandler<PartnerProfileData>(PartnerAuthenticationResponseHandler);

            NoaEngine.Instance.SignInWithPartner(ViewModelBase.MasterViewModelInfo.SelectedIdentityProvider.Id, this.SelectedIdentityProvider.Name, this.UserName.Trim(), this.Password);
        }

        /// <summary>
        /// This function is responsible for asynchronously retreiving the consent varaiant type
        /// </summary>
        internal void RetreiveConsentVariantType()
        {
            IsOverlayCanvasVisible = true;

            NoaEngine.Instance.ConsentVariantRetreivalCompleted += new SingleMarketingConsentResponseHandler(ConsentInfoResponseHandler);
            NoaEngine.Instance.RetreiveConsentVariantType();
        }

        /// <summary>
        /// This function is responsible for re-setting UI Elements on this screen
        /// </summary>
        /// <param name="runInDispatcher">Optional parameter for putting the UI reset in Dispatcher queue</param>
        /// <param name="clearUserData">Optional parameter for clearing of sensitive data such as password</param>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearUserData = true)
        {
            if (runInDispatcher)
            {                
                Deployment.Current.Dispatcher.BeginInvoke(() => ResetUiElementsPrivate(clearUserData));
            }
            else
            {
                ResetUiElementsPrivate(clearUserData);
            }
        }

        /// <summary>
        /// Private event handler for the SignInCompleted event
        /// </summary>
        /// <param name="data">Error data or null if API call has succeded</param>
        /// <param name="accountData">Account Data</param>
        private void SignInResponseHandler(ErrorData data, Account accountData)
        {
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);
            NoaEngine.Instance.PartnerAuthenticationCompleted -= new FederationResponseHandler<PartnerProfileData>(PartnerAuthenticationResponseHandler);

            if (accountData != null)
            {
                MasterViewModelInfo.FederationUserFirstName = accountData.FirstName;
                MasterViewModelInfo.FederationEmailAddress = accountData.EmailAddress;
            }

            //Internal error should cause reset and possible handling
            if (data != null)
            {
                ResetUiElements(true, false);

                if (data.ErrorCode.Equals("Confirm Purchase failed"))
                {
                    HandleError(data.ClientErrorCode(), null);
                }
            }
            
            // Notify Clients
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (SignInCompleted != null)
                {
                    SignInCompleted(data);
                }
            });
        }

        /// <summary>
        /// Private event handler for the PartnerAuthenticationCompleted event
        /// </summary>
        /// <param name="errorData">Error data or null if API call has succeded</param>
        /// <param name="state">Partner authentication state</param>
        /// <param name="partnerProfileData">Partner profile data</param>
        private void PartnerAuthenticationResponseHandler(ErrorData errorData, PartnerAuthenticationState state, PartnerProfileData partnerProfileData)
        {
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);
            NoaEngine.Instance.PartnerAuthenticationCompleted -= new FederationResponseHandler<PartnerProfileData>(PartnerAuthenticationResponseHandler);
            
            if (errorData != null)
            {
                // Reset User Interface on this control
                ResetUiElements(true, (errorData.MapInternalErrorCode() == InternalErrorCode.E_LOGIN_NEEDS_APPROVAL));

                ErrorStatus error = errorData.ClientErrorCode();
                        
                if (HandleError(error, errorData) == false)
                {
                    HandleGenericError(error, true, false);
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    MasterViewModelInfo.FederationUserFirstName = partnerProfileData.FirstName;
                    MasterViewModelInfo.FederationEmailAddress = partnerProfileData.Email;
                });
            }

            // Notify Clients no matter what the result is
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (PartnerAuthenticationCompleted != null)
                {
                    PartnerAuthenticationCompleted(errorData, state);
                }
            });
        }
            
        /// <summary>
        /// Re-sets UI elements
        /// </summary>
        /// <param name="clearUserData">Optional parameter for clearing of sensitive data such as password</param>
        private void ResetUiElementsPrivate(bool clearUserData)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
            if (clearUserData)
            {
                this.Password = string.Empty;
            }
        }

        /// <summary>
        /// Private event handler for the ConsentVariantRetreivalCompleted event
        /// </summary>
        /// <param name="data">Error or null object reference if the API call has succeded</param>
        /// <param name="smcData">Single marketing consent data</param>
        private void ConsentInfoResponseHandler(ErrorData data, SingleMarketingConsentData smcData)
        {
            NoaEngine.Instance.ConsentVariantRetreivalCompleted -= new SingleMarketingConsentResponseHandler(ConsentInfoResponseHandler);            

            ConsentTypeValue = (data != null) ? ConsentType.Preticked : smcData.ConsentQueryVariant;

            // Notify Clients no matter what the result is
            if (ConsentVariantRetreivalCompleted != null)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ConsentVariantRetreivalCompleted(data);
                });
            }

            ResetUiElements(true);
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
        /// <param name="errorStatus">Error status</param>
        /// <param name="errorData">Error Data</param>
        /// <returns>returns true if error handling was successful or false otherwise</returns>
        private bool HandleError(ErrorStatus errorStatus, ErrorData errorData = null)
        {
            bool returnValue = true;
            string message = string.Empty;
            string title = string.Empty;

            switch (errorStatus)
            {
                case ErrorStatus.E_INVALID_CREDENTIALS:
                    message = String.Format(StringLibrary.A118, SelectedIdentityProvider.Name);
                    title = String.Format(StringLibrary.A117, SelectedIdentityProvider.Name);
                    break;
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_FAILED:  
                    message = StringLibrary.A125;
                    title = StringLibrary.A124;
                    break;
                case ErrorStatus.E_UNKNOWN_ERROR:
                    if (errorData != null && errorData.MapInternalErrorCode() == InternalErrorCode.E_LOGIN_NEEDS_APPROVAL)
                    {
                        title = StringLibrary.A260;
                        message = StringLibrary.A261;
                    }
                    else
                    {
                        title = string.Format(StringLibrary.A113, SelectedIdentityProvider.Name);
                        message = string.Format(StringLibrary.A119, SelectedIdentityProvider.Name);
                    }
                    break;
                case ErrorStatus.E_RESOUCE_NOT_FOUND:
                case ErrorStatus.E_SHARED_FILESYSTEM_ACCESS_DENIED:
                default:
                    returnValue = false;
                    break;
            }

            if (returnValue)
            {
                // Notify client            
                NotifyUserInDispatcher(message, title, false);
            }

            return returnValue;
        }        
    
        private string _userName;
        
        private bool _learnMoreClicked;
                
        private string _password;

        private bool _isShowPasswordEnabled;
    }
}
