/*
 * Backs a consent overlay that creates a shadow account for the signed-in user, with a bindable
 * marketing checkbox and the user's e-mail and first name read from MasterViewModelInfo.
 * CreateShadowAccount shows the overlay and progress state, turns the checkbox and
 * ConsentTypeValue into marketing options, subscribes SignInResponseHandler to the engine's
 * SignInCompleted and asks the engine to create the account. The handler unsubscribes itself. On
 * error it clears the overlay and shows a message. It then raises this class's SignInCompleted on
 * the UI thread. Synchronous argument or operation exceptions are wrapped as "errorUnknown" and
 * sent through the same handler.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using System.Windows;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Localization;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;

#endregion Using Directives

namespace Nokia.Dormevo.Sdk.ViewModel
{
    /// <summary>
    /// View for Obtaining user concent.
    /// Designed to Overlay over the main ShadowView.
    /// </summary>
    public class ShadowAccountConsentViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Constructors

        public ShadowAccountConsentViewModel()
        {
            // The reset is queued on the dispatcher, so the flags are cleared after construction
            // returns, not during it.
            ResetUiElements(true);
        }

        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        internal event NoaGenericResponseHandler SignInCompleted;

        #endregion Events

        #region Members containing data

        public string UserName { get { return MasterViewModelInfo.FederationEmailAddress; } }

        public string UserFirstName { get { return MasterViewModelInfo.FederationUserFirstName; } }

        /// <summary>
        /// Read only by CreateShadowAccount when it builds the marketing options; each set raises
        /// PropertyChanged.
        /// </summary>
        private bool _isSmcCheckBoxChecked;
        public bool IsSmcCheckBoxChecked
        {
            get
            {
                return this._isSmcCheckBoxChecked;
            }

            set
            {
                this._isSmcCheckBoxChecked = value;
                NotifyPropertyChanged("IsSmcCheckBoxChecked");
            }
        }

        #endregion Members containing data

        #region Methods

        /// <summary>
        /// CreateShadowAccount
        /// </summary>
        internal void CreateShadowAccount()
        {
            // Both flags are raised before the engine call so the overlay shows while the request
            // runs; ResetUiElementsPrivate lowers them.
            IsOverlayCanvasVisible = true;

            IsOperationInProgress = true;

            //if ConsentType is:
            //Explicit:
            //APP decides whether to offer SMC to user.
            //if user ticks the checkbox we set it to True else False.
            //Anonymous:
            //APP does not show SMC.
            //We send false.
            //Implicit:
            //Application does not have UI to offer SMC.
            //We send true.
            MarketingUserOptionsData smcData = new MarketingUserOptionsData("false", "false");
            // Both constructor values are overwritten here by bool.ToString. Examples: checkbox
            // unchecked with Implicit gives "True"; checked with Explicit gives "True"; unchecked
            // with Anonymous gives "False".
            smcData.email = (IsSmcCheckBoxChecked || ConsentTypeValue == ConsentType.Implicit).ToString();
            // Mobile always receives the same value as email.
            smcData.mobile = (IsSmcCheckBoxChecked || ConsentTypeValue == ConsentType.Implicit).ToString();
            // Subscribed for each attempt and removed by the handler on first completion, so
            // handlers do not stack.
            NoaEngine.Instance.SignInCompleted += this.SignInResponseHandler;
            try
            {
                 NoaEngine.Instance.CreateShadowAccount(smcData);
            }
            catch (ArgumentNullException)
            {
                // A synchronous failure becomes "errorUnknown" and goes through the handler, which
                // also drops the subscription added above and resets the overlay.
                ErrorData errorData = new ErrorData("errorUnknown",
                                 string.Empty, string.Empty);
                SignInResponseHandler(errorData, null);
            }
            catch (InvalidOperationException)
            {
                ErrorData errorData = new ErrorData("errorUnknown",
                              string.Empty, string.Empty);
                SignInResponseHandler(errorData, null);
            }
        }

        /// <summary>
        /// Resets the UI elements, optionally on the UI thread.
        /// </summary>
        /// <param name="runInDispatcher">Flag to run the reset on the UI thread</param>
        internal void ResetUiElements(bool runInDispatcher = false)
        {
            // With the default false the reset runs on the caller's thread; true queues it on the
            // UI thread and returns at once.
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ResetUiElementsPrivate();
                }
                );
            }
            else
            {
                ResetUiElementsPrivate();
            }
        }

        /// <summary>
        /// Handle the Response after the SignIn operation.
        /// </summary>
        void SignInResponseHandler(ErrorData data, Account accountData)
        {
            //Remove the handler.
            NoaEngine.Instance.SignInCompleted -= this.SignInResponseHandler;

            // A null data means success: the overlay is left as it is and only the event below is
            // raised.
            if (data != null)
            {
                // Queued on the UI thread; this view has no typed user data to keep or clear.
                ResetUiElements(true);

                ErrorStatus error = data.ClientErrorCode();
                // Codes that HandleError does not map go to the base class's HandleGenericError.
                if (!HandleError(error))
                {
                    this.HandleGenericError(error, true, false);
                }
            }

            // Raised on the UI thread for success and failure alike, with data null on success.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (this.SignInCompleted != null)
                {
                    this.SignInCompleted(data);
                }
            }
            );
        }

        /// <summary>
        /// This method calls in to the UI thread and lets the buttons to be reset.
        /// </summary>
        private void ResetUiElementsPrivate()
        {
            // Only the two visual flags are reset; the checkbox keeps its state for a retry.
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;
        }

        /// <summary>
        /// Property change mechanism.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool HandleError(ErrorStatus error)
        {
            bool isResponseHandled = true;
            string errorDescription = string.Empty;
            string messageTitle = string.Empty;

            switch (error)
            {
                // All three codes share one description and title pair here, unlike the link view,
                // which gives not-authorized its own.
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_FAILED:
                    {
                        errorDescription = StringLibrary.A125;
                        messageTitle = StringLibrary.A124;
                        break;
                    }

                default:
                    {
                        // Clearing the flag skips the notification and tells the caller to use
                        // generic handling.
                        isResponseHandled = false;
                        break;
                    }
            }

            if (isResponseHandled)
            {
                this.NotifyUserInDispatcher(errorDescription, messageTitle, false);
            }

            return isResponseHandled;
        }

        #endregion Methods
    }
}
