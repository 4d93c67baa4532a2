/*
 * Backs an overlay where the user types a password to link a partner account, exposing a bindable
 * password and show-password flag and reading the user's e-mail and first name from
 * MasterViewModelInfo. LinkPartnerAccountWithNokia shows the overlay and progress state,
 * subscribes SignInResponseHandler to the engine's SignInCompleted and starts the engine call. The
 * handler unsubscribes itself. On error it resets the UI while keeping the typed password and
 * shows a message. Then it raises this class's own SignInCompleted on the UI thread. Synchronous
 * argument or operation exceptions are wrapped as "errorUnknown" and sent through the same
 * handler, so callers see one completion path.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Nokia.Dormevo.Sdk.Interface;
using Nokia.Noa.Sdk.Localization;
using Nokia.Noa.Sdk;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;

#endregion Using Directives

namespace Nokia.Dormevo.Sdk.ViewModel
{
    /// <summary>
    /// View for Linking accounts.
    /// Designed to Overlay over the main ShadowView.
    /// </summary>
    public class LinkAccountViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region Constructors

        public LinkAccountViewModel()
        {
            // The reset is queued on the dispatcher, so the flags and the empty Password are
            // applied after construction returns, not during it.
            ResetUiElements(true);
        }

        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        internal event NoaGenericResponseHandler SignInCompleted;

        #endregion Events

        #region Members containing data

        /// <summary>
        /// Not change-notified; a binding gets whatever MasterViewModelInfo holds at the moment it
        /// reads.
        /// </summary>
        public string UserName { get { return MasterViewModelInfo.FederationEmailAddress; } }

        private string _password;
        public string Password
        {
            get
            {
                return this._password;
            }

            set
            {
                _password = value;
                // Raised on every set, even when the new value equals the old one.
                NotifyPropertyChanged("Password");
            }
        }

        public string UserFirstName { get { return MasterViewModelInfo.FederationUserFirstName; } }

        private bool _bIsShowPasswordEnabled;
        [DataMember]
        public bool IsShowPasswordEnabled
        {
            get
            {
                return this._bIsShowPasswordEnabled;
            }

            set
            {
                this._bIsShowPasswordEnabled = value;
                NotifyPropertyChanged("IsShowPasswordEnabled");
            }
        }

        /// <summary>
        /// These two auto-properties raise no PropertyChanged, so only the value present when a
        /// binding first reads them is shown.
        /// </summary>
        public string FocussedFieldName { get; set; }

        public bool IsResetPasswordOpened { get; set; }

        #endregion Members containing data

        /// <summary>
        /// Reads and writes go straight to the engine singleton; this view model keeps no copy.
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

        #region Methods

        /// <summary>
        /// Links a Partner Account with a Nokia account
        /// </summary>
        internal void LinkPartnerAccountWithNokia()
        {
            // Both flags are raised before subscribing and calling the engine, so the overlay and
            // progress state show while the request runs; ResetUiElementsPrivate lowers them
            // again.
            IsOverlayCanvasVisible = true;

            IsOperationInProgress = true;

            // Subscribed for each attempt; SignInResponseHandler removes it on the first
            // completion, so repeated attempts do not stack handlers.
            NoaEngine.Instance.SignInCompleted += this.SignInResponseHandler;
            try
            {
              NoaEngine.Instance.LinkPartnerAccountWithNokia(Password);
            }
            catch (ArgumentNullException)
            {
                // A synchronous failure becomes an ErrorData with code "errorUnknown" and goes
                // through the same handler, which also removes the subscription just added and
                // resets the overlay.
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
        /// Resets the UI elements, optionally on the UI thread and optionally
        /// clearing the entered user data.
        /// </summary>
        /// <param name="runInDispatcher">Flag to run the reset on the UI thread</param>
        /// <param name="clearUserData">Flag to clear the entered password</param>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearUserData = true)
        {
            // With the default false the reset runs on the caller's thread before returning; true
            // queues it on the UI thread and returns at once.
            if (runInDispatcher)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ResetUiElementsPrivate(clearUserData);
                }
                );
            }
            else
            {
                ResetUiElementsPrivate(clearUserData);
            }
        }

        /// <summary>
        /// Handle the Response after the SignIn operation.
        /// </summary>
        void SignInResponseHandler(ErrorData data, Account accountData)
        {
            //Remove the handler.
            NoaEngine.Instance.SignInCompleted -= this.SignInResponseHandler;

            // A null data means success: no reset happens here, so the overlay stays up and only
            // the event below is raised.
            if (data != null)
            {
                // clearUserData is false so the typed password survives and the user can retry
                // without retyping it.
                ResetUiElements(runInDispatcher: true, clearUserData: false);

                ErrorStatus error = data.ClientErrorCode();
                // HandleError shows a message only for the codes it knows; every other code falls
                // through to the base class's HandleGenericError.
                if (!HandleError(error))
                {
                    this.HandleGenericError(error, true, false);
                }
            }

            // Raised on the UI thread for success and failure alike, passing the same data, which
            // is null on success.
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
        private void ResetUiElementsPrivate(bool clearUserData)
        {
            IsOperationInProgress = false;
            IsOverlayCanvasVisible = false;

            if (clearUserData)
            {
                Password = string.Empty;
            }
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
            // Starts true and only the default branch clears it, so a known code both sets the
            // strings and triggers the notification below.
            bool isResponseHandled = true;
            string errorDescription = string.Empty;
            string MessageTitle = string.Empty;

            switch (error)
            {
                // Not-authorized gets its own description and title pair, separate from the pair
                // shared by the two codes that follow.
                case ErrorStatus.E_NOT_AUTHORIZED:
                    {
                        errorDescription = StringLibrary.A128;
                        MessageTitle = StringLibrary.A127;
                        break;
                    }

                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_FAILED:
                    {
                        errorDescription = StringLibrary.A125;
                        MessageTitle = StringLibrary.A124;
                        break;
                    }

                default:
                    {
                        isResponseHandled = false;
                        break;
                    }
            }

            if (isResponseHandled)
            {
                this.NotifyUserInDispatcher(errorDescription, MessageTitle, false);
            }

            return isResponseHandled;
        }

        #endregion Methods
    }
}
