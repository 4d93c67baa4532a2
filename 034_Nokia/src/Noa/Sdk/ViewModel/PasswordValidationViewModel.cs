/*
 * Drives the password page used for re-authentication, password confirmation and the all-purpose
 * sign-in screen. ValidatePassword shows the progress overlay, subscribes a handler to the
 * matching NoaEngine event and starts the request. The handler unsubscribes itself, clears the
 * overlay and maps the error to a message, then raises AttemptsExpiredEvent or
 * OperationCompletedEvent on the UI thread. In confirm-password mode, failed attempts are counted
 * up to MaxSigninAttempts. Much of the state lives in MasterViewModelInfo and the NoaEngine
 * singleton, so other view models see the same values. DeleteAccount follows the same subscribe,
 * call, unsubscribe pattern for sign-out.
 */
using System;
using System.Linq;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities.NAC;
using Microsoft.Phone.Controls;
using System.ComponentModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    public class PasswordValidationViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Limit on counted failures in confirm-password mode. The count starts at 0, so the third
        /// counted failure makes it 3, which is not below 3, and the attempts expire.
        /// </summary>
        private const int MaxSigninAttempts = 3;                    // Max number of attempts

        private string _passwordField;
        private bool _isShowPasswordEnabled;
        private string _userName;
        private bool _isFromSettingsApp;
        /// <summary>
        /// Incremented only in confirm-password mode and only for failures that are not network
        /// errors; it keeps its value across calls to ValidatePassword on the same instance.
        /// </summary>
        private int _attemptsCount;                // Attempts count on device
        private bool _attemptsExpiredDialogVisibility;
        /// <summary>
        /// Set when the attempt limit is reached; read on the UI thread after each response to
        /// choose between the expired dialog and the normal completion event.
        /// </summary>
        private bool isAttemptsExpired;

        /// <summary>
        /// Initialize the fields of this class.
        /// </summary>
        internal PasswordValidationViewModel(bool IsFromSettings = false)
        {
            // Clears the password, hides progress and loads the signed-in user name. The
            // confirm-password flag is written to the engine, so it is shared beyond this view
            // model.
            RecreateUi();
            IsFromSettingsApp = IsFromSettings;
            if (PageMode == NoaUiInternal.ConfirmPassword)
            {
                IsConfirmPasswordScenario = true;
            }
        }

        public bool AttemptsExpiredDialogVisibility
        {
            get { return _attemptsExpiredDialogVisibility; }
            // Raises a change notification so bound UI can show or hide the expired dialog.
            set
            {
                _attemptsExpiredDialogVisibility = value;
                NotifyPropertyChanged("AttemptsExpiredDialogVisibility");
            }
        }

        /// <summary>
        /// NAC page mode.
        /// </summary>
        internal NoaUiInternal PageMode
        {
            // Read-only here; the shared page mode selects the engine call in ValidatePassword and
            // whether attempts are counted in the response handler.
            get { return MasterViewModelInfo.PageMode; }
        }

        /// <summary>
        /// NAC modified username.
        /// This field is used for side loading IDP users.
        /// This value will be null for non-IDP users.
        /// </summary>
        public string Username
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyPropertyChanged("Username");
            }
        }

        /// <summary>
        /// NAC username.
        /// </summary> 
        public string AutoDetectUserName
        {
            get
            {
                // Falls back to an empty string when the engine holds no pre-account data.
                if (NoaEngine.Instance.PreAccountData != null)
                {
                    return NoaEngine.Instance.PreAccountData.UserName;
                }
                else return string.Empty;
            }
        }

        /// <summary>
        /// If password attempts are exceeded we will reset the password views
        /// </summary>
        internal bool IsAttemptsExpired
        {
            get { return isAttemptsExpired; }
            set { isAttemptsExpired = value; }
        }

        /// <summary>
        /// This is to hold password that user is entering in UI layer and it will be validated once signin button clicked
        /// </summary>
        public string Password
        {
            get { return _passwordField; }
            set
            {
                _passwordField = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Triggers when value gets changed in Show password.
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

        /// <summary>
        /// If password is launched from settings
        /// </summary>
        public bool IsFromSettingsApp
        {
            get { return _isFromSettingsApp; }
            set { _isFromSettingsApp = value; }
        }

        private string focussedFieldName;

        public String FocussedFieldName
        {
            get { return focussedFieldName; }
            set { focussedFieldName = value; }
        }

        /// <summary>
        /// NeedsTosAcceptance - To Get or Set ToS Acceptance.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get { return NoaEngine.Instance.NeedsTosAcceptance; }
            set { NoaEngine.Instance.NeedsTosAcceptance = value; }
        }

        /// <summary>
        /// IsIdpPartnersFound;
        /// </summary>
        public bool IdpPartnersPresent
        {
            get { return MasterViewModelInfo.IdpPartnersPresent; }
            set { MasterViewModelInfo.IdpPartnersPresent = value; }
        }

 

        /// <summary>
        /// IDP partners list count.
        /// </summary>
        public double IdpPartnersListCount
        {
            // Read-only here; the shared count is written elsewhere, for example by
            // IDPGatheringViewModel, and HandleError uses it to choose which message pair to show.
            get { return MasterViewModelInfo.IdpPartnersListCount; }
        }

        /// <summary>
        /// IsOnUseAnotherAccountFlow. A flag to check if user is in use another account flow.
        /// </summary>
        internal bool IsOnUseAnotherAccountFlow
        {
            get { return NoaEngine.Instance.IsOnUseAnotherAccountFlow; }
            set { NoaEngine.Instance.IsOnUseAnotherAccountFlow = value; }
        }

        internal bool IsConfirmPasswordScenario
        {
            get
            {
                return NoaEngine.Instance.IsConfirmPasswordScenario;

            }
            set
            {
                NoaEngine.Instance.IsConfirmPasswordScenario = value;
            }
        }

        bool isResetPwdOpened;
        public bool IsResetPasswordOpened
        {
            get { return isResetPwdOpened; }
            set { isResetPwdOpened = value; }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This event triggers when the password attempts are expired.
        /// We use this event to reset views.
        /// </summary>
        internal event NoaGenericResponseHandler AttemptsExpiredEvent;
        internal event NoaGenericResponseHandler OperationCompletedEvent;
        internal event NoaGenericResponseHandler SignOutCompleted;

        /// <summary>
        /// Validate password
        /// </summary>
        internal void ValidatePassword()
        {
            // The overlay and in-progress flag stay set until the response handler resets them.
            IsOverlayCanvasVisible = true;          //Display progressring
            IsOperationInProgress = true;           //Indicates that operation is in progress.

            switch (PageMode)
            {
                case NoaUiInternal.ReAuthentication:
                    // Each branch subscribes before starting the request so the completion is not
                    // missed; the handler removes itself, which keeps one subscription per call.
                    NoaEngine.Instance.PasswordValidationCompleted +=
                        ValidatePasswordResponseHandler;
                    NoaEngine.Instance.ValidatePassword(Password,
                                                        ConfirmPasswordState.ReAuthentication);
                    break;
                case NoaUiInternal.ConfirmPassword:
                    // Set again here so the engine holds the confirm-password state for this
                    // request.
                    IsConfirmPasswordScenario = true;
                    NoaEngine.Instance.PasswordValidationCompleted +=
                        ValidatePasswordResponseHandler;
                    NoaEngine.Instance.ValidatePassword(Password, ConfirmPasswordState.ConfirmPassword);
                    break;
                case NoaUiInternal.AllPurposeScreen:
                    NoaEngine.Instance.SignInCompleted +=
                        SignInResponseHandler;
                    // The all-purpose screen signs in with the user name from the engine's
                    // pre-account data and completes through SignInCompleted instead.
                    NoaEngine.Instance.SignIn(NoaEngine.Instance.PreAccountData.UserName, Password);
                    break;
            }
        }

        /// <summary>
        /// This method will update username on session data.
        /// </summary>
        internal void UpdateSessionData()
        {
            // Username is taken from the engine's signed-in user at the time of the call.
            Username = NoaEngine.Instance.SignedInUser;
        }

        /// <summary>
        /// Reset the UI elements on page.
        /// </summary>
        internal void ResetUiElements(bool runInDispatcher = false, bool clearUserData = true)
        {
            // Engine callbacks pass true so that the bound properties are changed on the UI
            // thread.
            if (runInDispatcher)
            {
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                                             {
                                                                                 ResetUiElementsinPrivate(clearUserData);
                                                                             });
            }
            else
            {
                ResetUiElementsinPrivate(clearUserData);
            }
        }

        internal void RecreateUi()
        {
            // Called by the constructor; resets the page and refreshes the user name.
            ResetUiElements();
            UpdateSessionData();
        }

        /// <summary>
        /// Call NAC API for deleting an account.
        /// </summary>
        public void DeleteAccount()
        {
            // The handler is added before SignOut so the completion is caught; OnSignoutCompleted
            // removes it and forwards the error.
            NoaEngine.Instance.SignOutCompleted += new NoaGenericResponseHandler(OnSignoutCompleted);
            NoaEngine.Instance.SignOut(true);
        }

        private void OnSignoutCompleted(ErrorData error)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in DeleteAccount.
            NoaEngine.Instance.SignOutCompleted -= new NoaGenericResponseHandler(OnSignoutCompleted);
            if (SignOutCompleted != null)
            {
                SignOutCompleted(error);
            }
        }


       
        private void SignInResponseHandler(ErrorData data, Account account)
        {
            // The account argument is not used. The result goes through the same path as password
            // validation, which also removes itself from PasswordValidationCompleted; that removal
            // does nothing when no handler is subscribed.
            NoaEngine.Instance.SignInCompleted -= new NoaAuthenticationHandler(SignInResponseHandler);

            ValidatePasswordResponseHandler(data);

        }

        /// <summary>
        /// Callback method will be hooked up with password validation method from the engine.
        /// This method will be called back when password validation response is received from the server.
        /// </summary>
        /// <param name="data">ErrorData object</param>
        private void ValidatePasswordResponseHandler(ErrorData data)
        {
            NoaEngine.Instance.PasswordValidationCompleted -= new NoaGenericResponseHandler(ValidatePasswordResponseHandler);
            if (data != null)
            {
                // An error response hides progress but keeps the typed password, because
                // clearUserData is passed as false.
                ResetUiElements(true, false);
                // IO errors skip message handling and attempt counting and go straight to the
                // completion step.
                if (!data.IsIOError())
                {
                    ErrorStatus error = data.ClientErrorCode();
                    if (PageMode == NoaUiInternal.ConfirmPassword)
                    {
                        // Network errors do not use up an attempt. Example: wrong password, then
                        // network failure, then wrong password leaves the count at 2, so a message
                        // is still shown.
                        if (!NoaEngine.Instance.IsErrorInNetwork(data))
                        {
                            _attemptsCount++;
                        }
                        
                        if (_attemptsCount < MaxSigninAttempts)
                        {
                            // Credential errors get a specific message; any other code falls to
                            // the base class's generic handling.
                            if (!HandleError(error))
                            {
                                HandleGenericError(error);
                            }
                        }
                        else
                        {
                            // On reaching the limit no credential message is shown; the dialog
                            // below takes its place.
                            IsAttemptsExpired = true;
                        }

                    }
                    else if (!HandleError(error))
                    {
                        HandleGenericError(error);
                    }
                }

            }
            // Runs for success (null data), IO errors and handled errors alike, so each response
            // raises at most one of the two events.
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                                         {
                                                                             if (IsAttemptsExpired)
                                                                             {
                                                                                
                                                                                 // Nothing in this class sets IsAttemptsExpired back
                                                                                 // to false, so once it is set, later responses also
                                                                                 // land here.
                                                                                 AttemptsExpiredDialogVisibility = true;

                                                                                 if (AttemptsExpiredEvent != null)
                                                                                 {
                                                                                     AttemptsExpiredEvent(null);
                                                                                 }


                                                                             }
                                                                             else if (OperationCompletedEvent !=
                                                                                      null)
                                                                             {
                                                                                 OperationCompletedEvent(data);
                                                                             }
                                                                         });
        }

        /// <summary>
        /// Common method to reset the UI elements
        /// </summary>
        /// <param name="clearUserData">Determines whether to clear the user password data</param>
        private void ResetUiElementsinPrivate(bool clearUserData)
        {
            // Clears the progress state; the password is wiped only when asked, so error paths can
            // keep it for a retry.
            IsOperationInProgress = false;  //Indicates that operation is completed.
            IsOverlayCanvasVisible = false; //Dismissing the progressring
            if (clearUserData)
            {
                Password = string.Empty;           // Clear the users password data
            }
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers the event field is null, so the check avoids invoking a null
            // delegate.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handle the credential error values
        /// </summary>
        /// <param name="error"></param>
        private bool HandleError(ErrorStatus error)
        {
            // Returns true when the code is a credential error and a message was queued; false
            // tells the caller to fall back to HandleGenericError.
            bool handled = true;
            string stringID = string.Empty;
            string stringDetailID = string.Empty;
            switch (error)
            {
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_INVALID_MESSAGE_FORMAT:
                case ErrorStatus.E_INVALID_CREDENTIALS:
                    // Any positive partner count picks the A126/A263 pair; otherwise A128/A127 is
                    // used.
                    if (IdpPartnersListCount > 0)
                    {
                        stringID = Nokia.Noa.Sdk.Localization.StringLibrary.A126;
                        stringDetailID = Nokia.Noa.Sdk.Localization.StringLibrary.A263;
                    }
                    else
                    {
                        stringID = Nokia.Noa.Sdk.Localization.StringLibrary.A128;
                        stringDetailID = Nokia.Noa.Sdk.Localization.StringLibrary.A127;
                    }

                    // Credential failures during re-authentication are also logged with an event
                    // key.
                    if (PageMode == NoaUiInternal.ReAuthentication)
                    {
                        NacLogger.Log("use_pserrreau", null);
                    }
                    break;

                case ErrorStatus.E_RESOUCE_NOT_FOUND:
                // Resource-not-found falls through with the default case and is reported as
                // unhandled.
                default:
                    handled = false;
                    break;
            }
            if (handled)
            {
                // Only handled errors show the chosen title and detail strings.
                NotifyUserInDispatcher(stringID, stringDetailID);
            }

            return handled;
        }
    }
}
