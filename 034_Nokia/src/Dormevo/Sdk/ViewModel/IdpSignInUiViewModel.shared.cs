/*
 * Backs the identity-provider sign-in screen. At construction it picks the matching partner from
 * MasterViewModel.ProvisioningDataUis and fills every label from string resources formatted with
 * that partner's name. SignIn copies the typed credentials and the partner into the caller's
 * AuthenticationData and starts either a confirm-user handler or an IDP sign-in handler with a
 * private completion source. A continuation on that source turns the result into error text,
 * completes the task returned to the caller and, on Ok, completes MasterViewModel.SignInTask.
 * FetchCommOptionsVariant wraps its handler the same way to obtain the marketing consent type.
 * Because the partner lookup runs only in the constructor, ProvisioningDataUis must already be set
 * when the instance is made.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Common;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Dormevo.Sdk.ViewModel {
    internal class IdpSignInUiViewModel : ViewModelBase {
        /// <summary>
        /// Completion source handed to the sign-in or confirm-user handler and replaced on each
        /// SignIn call; the continuation attached in SignIn reacts when the handler completes it.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;
        private bool _isOperationInProgress;
        private string _password;
        private string _emailOrUserName;
        private string _partnerName;
        private string _partnerID;
        private string _userNameLabel;
        private string _passwordLabel;
        private string _loginInfo;
        private string _permissionInfo;
        private string _agreeTermsInfo1;
        private string _agreeTermsInfo2;
        private string _shareInfo;
        private string _networkError;
        private string _invalidCredentialsError;
        private bool _isSignInButtonEnabled;
        private BitmapImage _icon;
        /// <summary>
        /// Completion source given to CommunicationOptionsVariantHandler, replaced on each
        /// FetchCommOptionsVariant call.
        /// </summary>
        private TaskCompletionSource<ConsentType> _fetchCommOptionsVariantTask;
        private string _twoFactorAuthenticationError;

        [DataMember]
        public string EmailOrUserName {
            get { return _emailOrUserName; }
            set {
                SetProperty(ref _emailOrUserName, value);
                // Both credential setters recompute the button flag, so it is true only when both
                // fields are non-empty; e.g. user name "a" with an empty password gives false.
                IsSignInButtonEnabled = !string.IsNullOrEmpty(EmailOrUserName) && !string.IsNullOrEmpty(Password);
            }
        }

        public string Password {
            get { return _password; }
            set {
                SetProperty(ref _password, value);
                // Same rule as in EmailOrUserName; clearing Password after a LoginNeedsApproval
                // result turns the button off through this line.
                IsSignInButtonEnabled = !string.IsNullOrEmpty(EmailOrUserName) && !string.IsNullOrEmpty(Password);
            }
        }
        public string PartnerName {
            get { return _partnerName; }
            set { SetProperty(ref _partnerName, value); }
        }
        public string PartnerID {
            get { return _partnerID; }
            set { SetProperty(ref _partnerID, value); }
        }
        public BitmapImage Icon {
            get { return _icon; }
            set { SetProperty(ref _icon, value); }
        }
        public string UserNameLabel {
            get { return _userNameLabel; }
            set { SetProperty(ref _userNameLabel, value); }
        }
        public string PasswordLabel {
            get { return _passwordLabel; }
            set { SetProperty(ref _passwordLabel, value); }
        }
        public string LoginInfo {
            get { return _loginInfo; }
            set { SetProperty(ref _loginInfo, value); }
        }
        public string PermissionInfo {
            get { return _permissionInfo; }
            set { SetProperty(ref _permissionInfo, value); }
        }
        public string AgreeTermsInfo1 {
            get { return _agreeTermsInfo1; }
            set { SetProperty(ref _agreeTermsInfo1, value); }
        }
        public string AgreeTermsInfo2 {
            get { return _agreeTermsInfo2; }
            set { SetProperty(ref _agreeTermsInfo2, value); }
        }
        public string ShareInfo {
            get { return _shareInfo; }
            set { SetProperty(ref _shareInfo, value); }
        }
        public string NetworkError {
            get { return _networkError; }
            set { SetProperty(ref _networkError, value); }
        }
        public string InvalidCredentialsError {
            get { return _invalidCredentialsError; }
            set { SetProperty(ref _invalidCredentialsError, value); }
        }
        public string TwoFactorAuthenticationError {
            get { return _twoFactorAuthenticationError; }
            set { SetProperty(ref _twoFactorAuthenticationError, value); }
        }
        /// <summary>
        /// Set true when SignIn or FetchCommOptionsVariant starts; SignIn's continuation sets it
        /// back to false whatever the outcome.
        /// </summary>
        public bool IsOperationInProgress {
            get {
                return _isOperationInProgress;
            }
            set {
                SetProperty(ref _isOperationInProgress, value);
            }
        }

        public bool IsSignInButtonEnabled {
            get { return _isSignInButtonEnabled; }
            set { SetProperty(ref _isSignInButtonEnabled, value); }
        }

        /// <summary>
        /// Labels depend on the partner found in MasterViewModel, so construction reads that shared
        /// state once and later changes to it are not picked up.
        /// </summary>
        internal IdpSignInUiViewModel() {
            PopulateUiElements();
        }

        /// <summary>
        /// Returns a task that finishes after the handler reports back: with the handler's error
        /// code when it finishes normally, cancelled if it is cancelled, and faulted if it fails.
        /// The authData object passed in is filled here and then handed to the handler, so the
        /// caller sees its fields overwritten with the screen's values.
        /// </summary>
        internal Task<NoaErrorPrivate> SignIn(Noa.Sdk.Data.AuthenticationData authData, bool confirmPurchase = false) {
            TaskCompletionSource<NoaErrorPrivate> retTask = new TaskCompletionSource<NoaErrorPrivate>();
            
            IsOperationInProgress = true;

            authData.EmailOrUserName = EmailOrUserName;
            authData.Password = Password;
            authData.PartnerId = PartnerID;
            authData.PartnerName = PartnerName;

            // A separate source is given to the handler so the continuation below can update the
            // screen's error text before the caller's task is completed.
            _signInTask = new TaskCompletionSource<NoaErrorPrivate>();
            _signInTask.Task.ContinueWith(task => {
                // Cleared first on every outcome so the busy indicator stops even when the
                // caller's task faults or is cancelled.
                IsOperationInProgress = false;
                if (task.Status == TaskStatus.RanToCompletion) {
                    NoaErrorPrivate errorFromSdk = task.Result;

                    // Maps the result code to the error property the screen shows: clock skew goes
                    // to NetworkError as mapped text, lost network to NetworkError with the
                    // partner name, bad credentials and any other code to InvalidCredentialsError
                    // with the partner name, and LoginNeedsApproval to
                    // TwoFactorAuthenticationError.
                    switch (errorFromSdk) {
                            case NoaErrorPrivate.DeviceTimeOutOfSync:
                                NetworkError = NoaUtility.MapErrorToString(task.Result);
                                break;
                            case NoaErrorPrivate.InvalidCredentials:
                                InvalidCredentialsError =
                                    string.Format(StringResourceLoader.GetStringResource("w8_error_IDP_credentials_incorrect_text"),
                                        PartnerName);
                                break;
                            case NoaErrorPrivate.LoginNeedsApproval:
                                TwoFactorAuthenticationError = NoaUtility.MapErrorToString(task.Result);
                                // Clearing the password makes the user type it again and, through
                                // the Password setter, disables the sign-in button.
                                Password = string.Empty;
                                break;
                            case NoaErrorPrivate.NetworkUnavailable:
                                NetworkError = string.Format(StringResourceLoader.GetStringResource("w8_error_IDPconnection_text"), PartnerName);
                                break;
                            default:
                                InvalidCredentialsError = string.Format(StringResourceLoader.GetStringResource("w8_error_IDPconnection_text"), PartnerName);
                                break;
                        }

                    // The caller's task gets every normal result, but only Ok also completes
                    // MasterViewModel.SignInTask, so other codes leave that shared task pending.
                    retTask.SetResult(task.Result);
                    if (task.Result == NoaErrorPrivate.Ok) {
                        FireSignInResponse(task.Result);
                        return;
                    }
                }
                else if (task.Status == TaskStatus.Canceled) {
                    retTask.SetCanceled();
                } else if (task.Status == TaskStatus.Faulted) {
                    // The handler's failure arrives wrapped in an AggregateException whose inner
                    // NoaInternalException carries the error code. The whole aggregate is passed
                    // on to the caller and the code is reported through SetSignInTaskComplete; any
                    // other exception is replaced by an UnknownError one.
                    Exception exception = task.Exception;
                    NoaInternalException dormevoInternalException = exception.InnerException as NoaInternalException;
                    if (dormevoInternalException != null) {
                        retTask.TrySetException(exception);
                        SetSignInTaskComplete(dormevoInternalException.Error);
                    } else {
                        retTask.TrySetException(new NoaInternalException(
                            NoaErrorPrivate.UnknownError, null, null));
                        SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                    }
                }
            });
            // confirmPurchase selects the confirm-user flow in IDP mode instead of a normal IDP
            // sign-in; both handlers receive _signInTask, and the continuation above runs when it
            // completes.
            if (confirmPurchase) {
                var confirmUserHandler = new ConfirmUserHandler(_signInTask);
                confirmUserHandler.ConfirmUser(authData, ConfirmUserType.IDP);
            }
            else {
              var idpSignInHandler = new IdpSignInHandler(_signInTask);
                idpSignInHandler.SignInIdp(authData, true);
            }

            return retTask.Task;
        }

        /// <summary>
        /// Asks for the marketing consent type for the shadow account screen, stores it in
        /// MasterViewModel.MarketingConsentType and returns it; failures are reported through
        /// SetSignInTaskComplete in the same way as sign-in failures.
        /// </summary>
        internal Task<ConsentType> FetchCommOptionsVariant() {
            TaskCompletionSource<ConsentType> retTask = new TaskCompletionSource<ConsentType>();
            IsOperationInProgress = true;

            _fetchCommOptionsVariantTask = new TaskCompletionSource<ConsentType>();
            _fetchCommOptionsVariantTask.Task.ContinueWith(task => {
                if (task.Status == TaskStatus.RanToCompletion) {
                        // Stored in shared state before the caller's task completes, so code
                        // awaiting that task already sees the value there.
                        MasterViewModel.MarketingConsentType = task.Result;
                    retTask.SetResult(task.Result);
                } else if (task.Status == TaskStatus.Canceled) {
                    retTask.SetCanceled();
                } else if (task.Status == TaskStatus.Faulted) {
                    System.Exception exception = task.Exception;
                    Noa.Sdk.Common.NoaInternalException dormevoInternalException =
                        exception.InnerException as Noa.Sdk.Common.NoaInternalException;
                    if (dormevoInternalException != null) {
                        retTask.TrySetException(exception);
                        SetSignInTaskComplete(dormevoInternalException.Error);
                    }
                    else {
                        retTask.TrySetException(new Noa.Sdk.Common.NoaInternalException(
                            Noa.Sdk.Utilities.NoaErrorPrivate.UnknownError, null, null));
                        SetSignInTaskComplete(Noa.Sdk.Utilities.NoaErrorPrivate.UnknownError);
                    }
                }
            });

            CommunicationOptionsVariantHandler fetchCommOptionsVariant =
               new CommunicationOptionsVariantHandler(_fetchCommOptionsVariantTask);
            // The UI type's enum name is sent as the identifier, e.g.
            // NoaUiInternal.ShadowAccountUi.ToString() yields "ShadowAccountUi".
            fetchCommOptionsVariant.FetchCommOptionsVariant(NoaUiInternal.ShadowAccountUi.ToString());

            return retTask.Task;
        }
        /// <summary>
        /// Completes the shared task exposed by MasterViewModel.SignInTask;
        /// TaskCompletionSource.SetResult throws if that task is already complete, so this must run
        /// at most once per sign-in.
        /// </summary>
        private void FireSignInResponse(NoaErrorPrivate error) {
            MasterViewModel.SignInTask.SetResult(error);
        }

        /// <summary>
        /// Leaves PartnerID, PartnerName and Icon null when ProvisioningDataUis is null or has no
        /// entry named Facebook; string.Format then inserts an empty name into the labels.
        /// </summary>
        private void PopulateUiElements() {
            if (null != MasterViewModel.ProvisioningDataUis) {
                for (int i = 0; i < MasterViewModel.ProvisioningDataUis.Length; i++) {
                    if (MasterViewModel.ProvisioningDataUis[i].Name.Equals("Facebook")) {
                        PartnerID = MasterViewModel.ProvisioningDataUis[i].Id;
                        PartnerName = MasterViewModel.ProvisioningDataUis[i].Name;
                        Icon = MasterViewModel.ProvisioningDataUis[i].Icon;
                        // Stops at the first match, so a later entry with the same name is
                        // ignored.
                        break;
                    }
                }
            }

            // Splits the terms sentence at the literal {0} marker into the text before and after
            // it; e.g. "Agree to {0} now" gives "Agree to " and " now".
            string[] termsInfoArray = Regex.Split(StringResourceLoader.GetStringResource("w8_sso_txtlabel_agreenoaterms"), @"\{0}");
                        
            UserNameLabel = string.Format(StringResourceLoader.GetStringResource("w8_sso_fieldlabel_idp_id"), PartnerName);
            PasswordLabel = string.Format(StringResourceLoader.GetStringResource("w8_sso_fieldlabel_idp_password"), PartnerName);
            LoginInfo = string.Format(StringResourceLoader.GetStringResource("w8_sso_txtlabel_IDPsignin"), PartnerName);
            PermissionInfo = string.Format(StringResourceLoader.GetStringResource("w8_sso_txtlabel_sharepermission"), PartnerName);
            AgreeTermsInfo1 = termsInfoArray[0];
            // An empty second part leaves AgreeTermsInfo2 at its previous value, which is null on
            // a new instance.
            if (!string.IsNullOrEmpty(termsInfoArray[1])) {
                AgreeTermsInfo2 = termsInfoArray[1];
            }
            
            ShareInfo = string.Format(StringResourceLoader.GetStringResource("w8_sso_textlabel_consent"), PartnerName);
            // NetworkError starts out holding the connection message, so that text is already set
            // before any sign-in attempt.
            NetworkError = string.Format(StringResourceLoader.GetStringResource("w8_error_IDPconnection_text"), PartnerName);
        }
    }
}
