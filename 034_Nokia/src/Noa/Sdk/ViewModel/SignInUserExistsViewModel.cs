using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.ViewModel
{
    /// <summary>
    /// The SignInUserExistsViewModel class is the ViewModel class for the SignInUserExistsPage's
    /// View (SignInUserExistsPage.xaml) and inherits from the base ViewModelBase class
    /// </summary>
    public class SignInUserExistsViewModel : ViewModelBase, INotifyPropertyChanged
    {        
        #region Private data members
        private string _userName;
        private string _password;
        private bool _isShowPasswordEnabled;
        private PropertyChangedEventHandler _propChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Property changed handler for the username and password fields
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // A lock-free add. Delegates are immutable, so Combine builds a new list, and the loop
            // retries whenever another thread changed _propChanged between the read and the swap.
            add
            {
                PropertyChangedEventHandler handler = _propChanged;
                PropertyChangedEventHandler previousHandler;
                do
                {
                    previousHandler = handler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(previousHandler, value);
                    // CompareExchange returns the value that was in the field. When it equals
                    // previousHandler the swap took effect and the loop ends.
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propChanged, newHandler, previousHandler);
                } while (handler != previousHandler);
            }
            remove
            {
                PropertyChangedEventHandler handler = _propChanged;
                PropertyChangedEventHandler previousHandler;
                do
                {
                    previousHandler = handler;
                    // Removing a handler that was never added leaves the list unchanged; removing
                    // the last one leaves null.
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(previousHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propChanged, newHandler, previousHandler);
                } while (handler != previousHandler);
            }
        }

        /// <summary>
        /// Raised on the dispatcher thread with null on success or the sign-in error data on
        /// failure.
        /// </summary>
        internal event NoaGenericResponseHandler SignInCompleted;

        /// <summary>
        /// The username of the existing account user
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// The password of the existing account user
        /// </summary>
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
        /// Check box property to show password (checks if the "show password" option is enabled)
        /// </summary>
        public bool IsShowPasswordEnabled
        {
            get { return _isShowPasswordEnabled; }
            set
            {
                _isShowPasswordEnabled = value;
                NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        public string FocussedFieldName { get; set; }        
        
        /// <summary>
        /// This wraps the engine's shared flag, so writing it changes the state that the terms
        /// update flow reads and clears.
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

        internal string UserExistsEmail
        {
            // Read-only here; the value comes from the master view model info shared across pages.
            get{ return ViewModelBase.MasterViewModelInfo.UserExistsEmail; }
        }

        /// <summary>
        /// Whether the reset password web view is open (if yes, ensures that this is not repeatedly called)
        /// </summary>
        public bool IsResetPasswordOpened { get; set; }

        

        #endregion

        #region Private methods        
        /// <summary>
        /// The sign in method that handles signing the partner user into the system.
        /// </summary>
        internal void SignIn()
        {
            //Show overlay progress bar
            IsOverlayCanvasVisible = true;
            // Set directly on the calling thread, so SignIn must be called from the UI thread.
            IsOperationInProgress = true;            

            // Subscribed before the call so a completion raised during it is not missed. The
            // handler unsubscribes with a new delegate instance, which still matches because
            // delegate equality compares target and method.
            NoaEngine.Instance.SignInCompleted += new NoaAuthenticationHandler(SignInResponseHandler);
            NoaEngine.Instance.SignIn(UserName, Password);
            
        }
        #endregion

        #region UI Related methods

        /// <summary>
        /// Resets the UI elements in this page (to display overlay progress bar)
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearUserData = true)
        {
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ResetUiElementsPrivate(clearUserData);
                });
            }

            else
            {
                ResetUiElementsPrivate(clearUserData);
            }
            
        }

        private void ResetUiElementsPrivate(bool clearUserData)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;

            if (clearUserData)
            {
                // Only the password is cleared. The user name stays so the user can retry without
                // typing it again.
                Password = string.Empty;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Event handler to process the response for the signin call
        /// </summary>
        /// <param name="data">Error data</param>
        /// <param name="account">The signed in account</param>
        private void SignInResponseHandler(ErrorData data, Account account)
        {            
            //Unsubscribe for SignIn operation completion event                                    
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);

            //Update UI elements
            if (data != null)
            {
                // On failure the overlay is hidden but the password is kept (clearUserData is
                // false). On success nothing is reset here.
                ResetUiElements(true, false);

                ErrorStatus error = data.ClientErrorCode();
                // Only the credential and format errors get the specific messages below; every
                // other status falls back to the generic handler.
                if (!HandleError(error))
                {
                    HandleGenericError(error, true, false);
                }
            }

            //Fire SignIn Completed event for this page
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // The page event fires on success and on failure, after any error message has been
                // queued.
                if (null != SignInCompleted)
                {
                    SignInCompleted(data);                    
                }
            });
        }

        /// <summary>
        /// Called when a UI control with binding to a data member, boils up
        /// the updated event indicating that the binded data member needs updation
        /// </summary>
        /// <param name="propertyName"></param>
        private void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers this does nothing. Otherwise subscribers run synchronously on
            // the thread that set the property.
            if (null != _propChanged)
            {
                _propChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }                
        #endregion

        #region Helper methods
        private bool HandleError(ErrorStatus error)
        {
            // Starts as handled; only the default case clears it, and that case shows nothing.
            bool handled = true;

            string errorHeader = string.Empty;
            string errorMessage = string.Empty;

            switch (error)
            {
                // Not-authorized and invalid-credentials show the same header and message.
                case ErrorStatus.E_NOT_AUTHORIZED:
                    {
                        errorHeader = StringLibrary.ID_SNI_SignIn_UserError;
                        errorMessage = StringLibrary.ID_SNI_SignInFail;
                        break;
                    }

                // A malformed message is shown to the user as a missing connection.
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                    {
                        errorHeader = StringLibrary.ID_ST_ErrorConnectionUnavailable;
                        errorMessage = StringLibrary.ID_SNI_SignIn_NoNetwork;
                        break;
                    }

                case ErrorStatus.E_INVALID_CREDENTIALS:
                    {
                        errorHeader = StringLibrary.ID_SNI_SignIn_UserError;
                        errorMessage = StringLibrary.ID_SNI_SignInFail;
                        break;
                    }

                default:
                    {
                        handled = false;
                        break;
                    }
            }

            if (handled)
            {
                // Shown through the dispatcher because this runs inside the engine's callback.
                NotifyUserInDispatcher(errorHeader, errorMessage, false);
            }

            // False tells the caller to use the generic error handling instead.
            return handled;
        }
        #endregion
    }
}
