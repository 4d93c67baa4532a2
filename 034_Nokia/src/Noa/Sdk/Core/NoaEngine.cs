/*
 * Runs account sign-in for the app as one lazily created shared engine. It restores a saved
 * account and its tokens from a shared store, an application store and a token store, signs users
 * in silently or with a password, an authorization code or a partner identity, registers accounts
 * and signs out. Each network operation creates a helper, subscribes a callback and starts the
 * request. The callback writes results into PersistentDataHandler's session and shared data, then
 * raises this class's events. FinalizeAuthentication is where every successful sign-in path
 * converges, and SendLogInCompletedToClient decides whether LogInCompleted reaches the client.
 * Initialize should run first; the silent SignIn overload calls it itself when it has not yet run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Utilities.Storage;
using System.Windows;
using Nokia.Noa.Sdk.Data.SerializationClasses;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using Nokia.Noa.Sdk.Utilities;
using System.Windows.Controls;
using System.Security.Cryptography;
using System.Globalization;
using Nokia.Noa.Sdk.Protocol;
using Nokia.Noa.Sdk.Communication;
using Nokia.Noa.Sdk.Utilities.NAC;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Device.Utilities.Core;
using Nokia.Device.Utilities.Data;
using Nokia.Dormevo.Sdk.Interface;
using PreAccountData = Nokia.Noa.Sdk.Data.PreAccountData;
using TokenType = Nokia.Noa.Sdk.Interface.TokenType;

namespace Nokia.Noa.Sdk.Core
{
    internal partial class NoaEngine
    {
        /// <summary>
        /// Backing field for Instance. It is created on first access and then reused, so all flows
        /// share the state held in the fields below.
        /// </summary>
        private static NoaEngine _localInstance;
        /// <summary>
        /// Filled once by FetchDeviceAndSimDetails. Pre-account detection, consent lookup,
        /// registration and password recovery read it to decide whether device-based requests can
        /// be made and to build service tags.
        /// </summary>
        private SimData _simData;
        /// <summary>
        /// Filled together with _simData. The consent, pre-account and service-tag paths skip their
        /// device-based request when this is null or HasValidData is false.
        /// </summary>
        private DeviceData _deviceData;
        /// <summary>
        /// Set when RetrieveCaptcha receives a captcha. It is copied into the registration data by
        /// CreateAccount, passed to password recovery, and reset to empty after recovery answers,
        /// so each recovery attempt needs a fresh captcha.
        /// </summary>
        private string _captchaId;
        private PreAccountData _preAccountData;
        /// <summary>
        /// Substring matched against ClientConfig.SerivceName. When the configured service name
        /// contains it, Initialize and SignIn take the refresh-agent path, which works only from
        /// token-store data and reports tokens instead of running the full silent sign-in.
        /// </summary>
        private string _serviceNameOfRefreshAgent = "NoaRefreshAgent";
        /// <summary>
        /// Created lazily on the dispatcher by StartTimerForTokenRefresh. ClearSession,
        /// DeInitialize and the tick handler stop it, and it is set to null when no valid session
        /// remains.
        /// </summary>
        private DispatcherTimer _timerForTokenRefresh;
        /// <summary>
        /// Guards Initialize so that storage restoration runs once until DeInitialize clears the
        /// flag.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Set by the non-agent branch of SignIn(bool). LaunchUi refuses UISignIn until this is
        /// true, even if that silent attempt failed.
        /// </summary>
        private bool _hasPerformedSilentSignIn;
        /// <summary>
        /// Created by SignInWithPartner. CreateShadowAccount and LinkPartnerAccountWithNokia reuse
        /// it and throw if it is null. It is released after a successful partner flow and by
        /// FireSignInResponse, which ends any partner flow still pending.
        /// </summary>
        private FederationServiceManager _fedManager;
        /// <summary>
        /// Starts true. It is cleared when Initialize finds an existing shared store or once SignIn
        /// starts detection, so pre-account detection runs at most once per engine.
        /// </summary>
        private bool _toProcessAccountPreDetection;
        /// <summary>
        /// Backing field for NeedsTosAcceptance. It is recomputed from the account's three
        /// acceptance flags after every sign-in that finalizes an account.
        /// </summary>
        private bool _needsTosAcceptance;
        /// <summary>
        /// Set when a silent sign-in finished while terms acceptance is still pending and a
        /// SdkSilentSignInCompleted handler is attached. The success event then goes out, and this
        /// flag tells the client that the terms screen is still due.
        /// </summary>
        private bool _tosCheckOnSdkSilentSignIn;
        private bool isLightTheme;
        /// <summary>
        /// The name typed for the current sign-in, partner sign-in or registration. Success
        /// handlers copy it into SharedData.SignedInUserName.
        /// </summary>
        private string _emailOrUsernameEnteredByUser;
        /// <summary>
        /// The name stored in shared data before the current attempt started.
        /// FinalizeAuthentication compares it with the new stored name to decide whether a
        /// device-details update must be forced.
        /// </summary>
        private string _emailOrUsernameSignedInEarlier;

        #region SDK Error events

        /// <summary>
        /// Raised directly by every sign-in callback, including failures and confirm-password
        /// mismatches. LogInCompleted is instead mostly routed through SendLogInCompletedToClient,
        /// which can hold it back while the UI is open.
        /// </summary>
        internal event NoaAuthenticationHandler SignInCompleted;
        internal event NoaAuthenticationHandler LogInCompleted;
        /// <summary>
        /// When a handler is attached, the silent sign-in paths and
        /// RaiseInvalidClientConfigurationEvent raise this event instead of LogInCompleted.
        /// </summary>
        internal event NoaGenericResponseHandler SdkSilentSignInCompleted;
        internal event NoaGenericResponseHandler SignOutCompleted;
        internal event NoaTosUrlResponseHandler TosUrlRetreivalCompleted;
        internal event PreAccountDetectionResponseHandler PreAccountRetreivalCompleted;
        internal event NoaGenericResponseHandler DeviceInfoUpdateCompleted;
        internal event NoaGenericResponseHandler PasswordValidationCompleted;
        internal event NoaGenericResponseHandler TosUpdateCompleted;
        internal event SingleMarketingConsentResponseHandler ConsentVariantRetreivalCompleted;
        internal event NoaAuthenticationHandler RegistrationCompleted;
        /// <summary>
        /// Raised after every RefreshToken response, whether it succeeded or failed, and carries
        /// the session account as it stands after the update.
        /// </summary>
        internal event NoaAuthenticationHandler TokenStateUpdated;
        internal event NoaGenericResponseHandler PasswordRecoveryCompleted;
        internal event CaptchaResponseHandler CaptchaResponseImageCompleted;
        internal event NoaGenericResponseHandler ProfileInfoRetrievalCompleted;

        /// <summary>
        /// Raised only when partner authentication found no linked account. It carries the state,
        /// either link or shadow account, with which the caller should continue, or None when an
        /// error occurred.
        /// </summary>
        internal event FederationResponseHandler<PartnerProfileData> PartnerAuthenticationCompleted;
        internal event NoaGenericResponseHandler IdpListDataDownloadStart;
        internal event NoaGenericResponseHandler InvalidClientConfigurationDetectedEvent;

        #endregion

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an engine. It starts with
        /// pre-account detection allowed, no silent terms check and no pending terms.
        /// </summary>
        private NoaEngine()
        {
            _toProcessAccountPreDetection = true;
            _tosCheckOnSdkSilentSignIn = false;
            NeedsTosAcceptance = false;
        }

        internal static NoaEngine Instance
        {
            get
            {
                // The null-coalescing assignment creates the engine on the first read and returns
                // that same object on every later read.
                return _localInstance = _localInstance ?? new NoaEngine();
            }
        }

        internal DeviceData DeviceData
        {
            get
            {
                return _deviceData;
            }
            private set
            {
                _deviceData = value;
            }
        }

        internal SimData SimData
        {
            get
            {
                return _simData;
            }
            private set
            {
                _simData = value;
            }
        }

        internal PreAccountData PreAccountData
        {
            get
            {
                return _preAccountData;
            }
            private set
            {
                _preAccountData = value;
            }
        }

        /// <summary>
        /// Returns empty when shared data has not been loaded. The password confirmation flow
        /// builds its validator from this name.
        /// </summary>
        internal string SignedInUser
        {
            get
            {
                string userName = string.Empty;
                if (PersistentDataHandler.Instance.SharedData != null)
                {
                    userName = PersistentDataHandler.Instance.SharedData.SignedInUserName;
                }
                return userName;
            }
        }

        /// <summary>
        /// Subtracted from the token expiry when the refresh timer is scheduled. The getter falls
        /// back to zero when no shared data is loaded.
        /// </summary>
        internal TimeSpan ServerTimeOffset
        {
            get
            {
                TimeSpan timeOffset = new TimeSpan(0);
                if (PersistentDataHandler.Instance.SharedData != null)
                {
                    timeOffset = PersistentDataHandler.Instance.SharedData.NokiaServerTimeOffset;
                }
                return timeOffset;
            }
            // Writes the value through to SharedData and persists the shared store at once. Unlike
            // the getter, it has no null fallback, so shared data must already be loaded before
            // this is set.
            set
            {
                PersistentDataHandler.Instance.SharedData.NokiaServerTimeOffset = value;
                PersistentDataHandler.Instance.WriteToSharedStore();
            }
        }

        /// <summary>
        /// Returns SharedData.PartnerName. Partner and authorization-code sign-ins set it, while
        /// credential sign-in with a typed name clears it to empty.
        /// </summary>
        internal string IdpUsedForLastSignIn
        {
            get
            {
                string idpUsedForLastSignIn = string.Empty;
                if (PersistentDataHandler.Instance.SharedData != null)
                {
                    idpUsedForLastSignIn = PersistentDataHandler.Instance.SharedData.PartnerName;
                }
                return idpUsedForLastSignIn;
            }
        }

        internal bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }
        }

        /// <summary>
        /// While this is true, most flows hold back LogInCompleted and do not start the token
        /// refresh timer until the terms are accepted.
        /// </summary>
        internal bool NeedsTosAcceptance
        {
            get
            {
                return _needsTosAcceptance;
            }
            set
            {
                _needsTosAcceptance = value;
            }
        }

        internal bool TosCheckOnSdkSilentSignIn
        {
            get
            {
                return _tosCheckOnSdkSilentSignIn;
            }
            set
            {
                _tosCheckOnSdkSilentSignIn = value;
            }
        }

        /// <summary>
        /// Defaults to Normal when no shared data is loaded; otherwise it returns the type stored
        /// at the last finalized sign-in or registration.
        /// </summary>
        internal NoAType AccountType
        {
            get
            {
                NoAType noAType = NoAType.Normal;
                if (PersistentDataHandler.Instance.SharedData != null)
                {
                    noAType = PersistentDataHandler.Instance.SharedData.AccountType;
                }
                return noAType;
            }
        }

        /// <summary>
        /// Defaults to false. DetectPreAccount sets it false after a successful detection and true
        /// after a failed one, and SignOut carries it across storage recreation.
        /// </summary>
        internal bool HasWelcomedUser
        {
            get
            {
                bool hasWelcomedUser = false;
                if (PersistentDataHandler.Instance.SharedData != null)
                {
                    hasWelcomedUser = PersistentDataHandler.Instance.SharedData.HasWelcomedUser;
                }
                return hasWelcomedUser;
            }
        }

        internal bool IsLightTheme
        {
            get
            {
                return isLightTheme;
            }
            set
            {
                isLightTheme = value;
            }
        }

        #region Internal State Management

        /// <summary>
        /// A state variable that denotes whether the application has to clear user data and wait till signout process completes
        /// or shall clear the user data without any delay. Most cases it will be set to false. It will be as true only when the
        /// user is flowing through "Use another NoA account" flow
        /// </summary>
        internal bool IsOnUseAnotherAccountFlow { get; set; }

        /// <summary>
        /// A state variable that denotes whether the SDK UI is open or not
        /// </summary>
        internal bool IsSDKUiOpen { get; set; }

        /// <summary>
        /// A state variable that denotes whether the Confirm Password is initiated by client or from SDK Ui
        /// using ConfirmPassword control. Confirm password from within the Account Management also falls under
        /// the differnetiation of this state variable
        /// </summary>
        internal bool IsConfirmPasswordScenario { get; set; }

        /// <summary>
        /// The visible control in the engine
        /// </summary>
        internal UserControl VisibleUi { get; set; }

        #endregion

        /// <summary>
        /// Restores the session from storage once per engine lifetime and then fetches device and
        /// SIM details on every call. If CheckOutSharedStore(true) succeeds, a shared store already
        /// exists and pre-account detection is skipped; if it fails, storage is recreated. An
        /// account is kept only when both the application store and the token store agree with the
        /// shared account id.
        /// </summary>
        internal void Initialize()
        {
            if (!_isInitialized)
            {
                if (PersistentDataHandler.Instance.CheckOutSharedStore(true))
                {
                    _toProcessAccountPreDetection = false;
                }
                else
                {
                    PersistentDataHandler.Instance.RecreateStorage();
                }

                // Restoration happens only when shared data holds an account id. The application
                // store's account is then accepted only if its id matches that shared id with an
                // ordinal comparison, so a store left behind by another account is ignored.
                if (PersistentDataHandler.Instance.SharedData != null && !string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
                {
                    string strAccount = PersistentDataHandler.Instance.ReadApplicationStore();
                    if (!string.IsNullOrEmpty(strAccount))
                    {
                        Account account = Account.Deserialise(strAccount);
                        if (account != null && String.Compare(PersistentDataHandler.Instance.SharedData.AccountId, account.AccountId, StringComparison.Ordinal) == 0)
                        {
                            // The account is discarded when it lacks the token of the type the
                            // client configuration asks for. For example, an OAUTH20 configuration
                            // with an empty Oauth20Token leaves the session account null.
                            if ((String.IsNullOrEmpty(account.Oauth10Token) && ClientConfig.TokenType == TokenType.OAUTH10) || (String.IsNullOrEmpty(account.Oauth20Token) && ClientConfig.TokenType == TokenType.OAUTH20))
                            {
                                PersistentDataHandler.Instance.Session.Account = null;
                            }
                            else
                            {
                                // Even a well-formed account is kept only if the token store holds
                                // an entry under this client's consumer key. A missing store or a
                                // missing entry leaves the session without an account.
                                Dictionary<string, TokenStoreData> tokenData = TokenStore.GetStoreData();
                                if (tokenData != null)
                                {
                                    if (tokenData.ContainsKey(ClientConfig.ConsumerKey))
                                    {
                                        PersistentDataHandler.Instance.Session.Account = account;
                                        // PendingTOS in shared data sets the acceptance flags. If
                                        // it is pending, only the privacy flag is cleared and the
                                        // others keep their stored values; if not, all three are
                                        // set true. Either way, IsTosUpdatePending later agrees
                                        // with the stored state.
                                        if (PersistentDataHandler.Instance.SharedData.PendingTOS)
                                        {
                                            PersistentDataHandler.Instance.Session.Account.HasAcceptedPrivacyPolicy = false;
                                        }
                                        else
                                        {
                                            PersistentDataHandler.Instance.Session.Account.HasAcceptedPrivacyPolicy = true;
                                            PersistentDataHandler.Instance.Session.Account.HasAcceptedServiceSpecificTos = true;
                                            PersistentDataHandler.Instance.Session.Account.HasAcceptedTos = true;
                                        }
                                        // The restored account is written back. The three known
                                        // error codes map to the three disk exceptions; any other
                                        // error code is ignored and initialization continues.
                                        ErrorData errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                                        if (errorData != null)
                                        {
                                            if (errorData.ErrorCode == "Device out of memory")
                                            {
                                                throw new DormevoInsufficientDiskSpaceException();
                                            }
                                            else if (errorData.ErrorCode == "Disc access denied")
                                            {
                                                throw new DormevoDiskAccessDeniedException();
                                            }
                                            else if (errorData.ErrorCode == "Disc general error")
                                            {
                                                throw new DormeVoGenericDiskIOException();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        PersistentDataHandler.Instance.Session.Account = null;
                                    }
                                }
                                else
                                {
                                    PersistentDataHandler.Instance.Session.Account = null;
                                }
                            }
                        }
                    }

                    // A second pass reconciles tokens with the token store and runs even if the
                    // account was discarded above.
                    Dictionary<string, TokenStoreData> tokensData = TokenStore.GetStoreData();
                    if (tokensData == null)
                    {
                        // With no token store at all, the in-memory account keeps its identity,
                        // but every token is blanked and the expiry is set to the current time
                        // before the account is saved.
                        if (PersistentDataHandler.Instance.Session.Account != null)
                        {
                            //Set tokens in Account class to null and update the application store
                            PersistentDataHandler.Instance.Session.Account.Oauth10Token = null;
                            PersistentDataHandler.Instance.Session.Account.Oauth20Token = null;
                            PersistentDataHandler.Instance.Session.Account.TokenSecret = null;
                            PersistentDataHandler.Instance.Session.Account.TokenExpiry = DateTime.UtcNow;
                            PersistentDataHandler.Instance.Session.Account.OAuth20RefreshToken = null;
                            ErrorData errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                            if (errorData != null)
                            {
                                if (errorData.ErrorCode == "Device out of memory")
                                {
                                    throw new DormevoInsufficientDiskSpaceException();
                                }
                                else if (errorData.ErrorCode == "Disc access denied")
                                {
                                    throw new DormevoDiskAccessDeniedException();
                                }
                                else if (errorData.ErrorCode == "Disc general error")
                                {
                                    throw new DormeVoGenericDiskIOException();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Otherwise, the tokens stored under this client's consumer key overwrite
                        // those held by the account, so the token store wins over the application
                        // store.
                        if (tokensData.ContainsKey(ClientConfig.ConsumerKey))
                        {
                            TokenStoreData tokenData = tokensData[ClientConfig.ConsumerKey];
                            // In refresh-agent mode, a bare Account(null, null, null) replaces
                            // whatever was restored, so the agent carries only the token-store
                            // values copied next.
                            if (ClientConfig.SerivceName.Contains(_serviceNameOfRefreshAgent))
                            {
                                PersistentDataHandler.Instance.Session.Account = new Account(null, null, null);
                            }
                            if (PersistentDataHandler.Instance.Session.Account != null)
                            {
                                PersistentDataHandler.Instance.Session.Account.Oauth10Token = tokenData.OAuth10Token;
                                PersistentDataHandler.Instance.Session.Account.Oauth20Token = tokenData.OAuth20Token;
                                PersistentDataHandler.Instance.Session.Account.TokenSecret = tokenData.OAuth10TokenSecret;
                                PersistentDataHandler.Instance.Session.Account.TokenExpiry = tokenData.OAuth10TokenExpiry;
                                PersistentDataHandler.Instance.Session.Account.OAuth20RefreshToken = tokenData.OAuth20RefreshToken;
                                // The same three storage error codes map to the disk exceptions
                                // here; other codes fall through.
                                ErrorData errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                                if (errorData != null)
                                {
                                    if (errorData.ErrorCode == "Device out of memory")
                                    {
                                        throw new DormevoInsufficientDiskSpaceException();
                                    }
                                    else if (errorData.ErrorCode == "Disc access denied")
                                    {
                                        throw new DormevoDiskAccessDeniedException();
                                    }
                                    else if (errorData.ErrorCode == "Disc general error")
                                    {
                                        throw new DormeVoGenericDiskIOException();
                                    }
                                }
                            }
                        }
                    }
                }
                // The engine is marked initialized even when no account survived, so later calls
                // do not retry restoration until DeInitialize resets the flag.
                _isInitialized = true;
            }

            //Update the device details
            FetchDeviceAndSimDetails();
        }

        /// <summary>
        /// Used after storage writes fail in any flow. By default it drops the session account and
        /// clears client token data. It then reports the error through LogInCompleted directly, so
        /// the report is not subject to the open-UI check in SendLogInCompletedToClient.
        /// </summary>
        internal void HandleOutOfMemoryException(ErrorData errorData, bool clearClientData = true)
        {
            if (clearClientData)
            {
                PersistentDataHandler.Instance.Session.Account = null;
                TokenStore.ClearClientData();
            }
            if (LogInCompleted != null)
            {
                LogInCompleted(errorData, null);
            }
        }

        /// <summary>
        /// Clears the initialized flag and the session account synchronously. Provisioning disposal
        /// and the timer stop are queued on the dispatcher and run later on the UI thread. Device
        /// and SIM data are kept, so FetchDeviceAndSimDetails will not read them again.
        /// </summary>
        internal void DeInitialize()
        {
            _isInitialized = false;
            PersistentDataHandler.Instance.Session.Account = null;
            Deployment.Current.Dispatcher.BeginInvoke(() => new ProvisioningDataHandler().Dispose());
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_timerForTokenRefresh != null)
                {
                    if (_timerForTokenRefresh.IsEnabled)
                    {
                        _timerForTokenRefresh.Stop();
                    }
                }
            });
        }

        /// <summary>
        /// Reads SIM and device details only when both are still null. After the first call this is
        /// a no-op; if only one of them was obtained, the other is not requested again.
        /// </summary>
        internal void FetchDeviceAndSimDetails()
        {
            if (_simData == null && _deviceData == null)
            {
                DeviceManager deviceManager = new DeviceManager(false);
                _simData = deviceManager.GetActiveSimDetails();
                _deviceData = deviceManager.GetDeviceDetails();
            }
        }

        /// <summary>
        /// Silent sign-in. The non-agent path checks, in order: a missing shared store clears the
        /// session and reports not signed in; a first attempt with no account id runs pre-account
        /// detection; no account id reports not signed in; a valid session (unless invalidateToken)
        /// reports success; a live token signs in with that token; a valid refresh token uses OAuth
        /// 2.0 refresh; otherwise not signed in.
        /// </summary>
        internal void SignIn(bool invalidateToken = false)
        {
            // Refresh-agent path. With a valid session, it refreshes when the expiry is within
            // 3900 seconds and otherwise reports the account at once. Without a session, it
            // reports notAuthorized.
            if (ClientConfig.SerivceName.Contains(_serviceNameOfRefreshAgent))
            {
                if (PersistentDataHandler.Instance.Session.HasValidSession())
                {
                    if (IsTokenToBeRefreshed())
                    {
                        RefreshToken(true);
                    }
                    else
                    {
                        if (null != LogInCompleted)
                        {
                            LogInCompleted(null, PersistentDataHandler.Instance.Session.Account);
                        }
                    }
                }
                else
                {
                    if (null != LogInCompleted)
                    {
                        LogInCompleted(new ErrorData("notAuthorized", string.Empty, string.Empty), null);
                    }
                    // Runs after LogInCompleted is raised, so handlers see the error before the
                    // token-store keys are refreshed with the same true flag that a full
                    // ClearSession uses.
                    ErrorData errorData = TokenStore.RefreshKeys(true);
                }
            }
            else
            {
                // Set before anything else, so LaunchUi(UISignIn) becomes allowed even when this
                // attempt fails.
                _hasPerformedSilentSignIn = true;
                if (!_isInitialized)
                {
                    Initialize();
                }

                // The return value is not used. The call matters for its side effect of clearing
                // the session when the token store has no entry for this client, so the
                // HasValidSession checks below see the cleared state.
                IsValidTokenAvailableInSharedStore();
                if (PersistentDataHandler.Instance.CheckOutSharedStore(true))
                {
                    // Pre-account detection answers through PreAccountRetreivalCompleted, not
                    // through the sign-in events, and runs only on the first attempt without an
                    // account id.
                    if (_toProcessAccountPreDetection && string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
                    {
                        _toProcessAccountPreDetection = false;
                        DetectPreAccount();
                    }
                    else if (string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
                    {
                        ClearSession();
                        if (null != SdkSilentSignInCompleted)
                        {
                            SdkSilentSignInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty));
                        }
                        else
                        {
                            if (null != LogInCompleted)
                            {
                                LogInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty), null);
                            }
                        }
                    }
                    else if (PersistentDataHandler.Instance.Session.HasValidSession() && !invalidateToken)
                    {
                        UpdateDeviceDetails();
                        // Acceptance is recomputed from the account flags, which Initialize
                        // derived from the stored PendingTOS value.
                        NeedsTosAcceptance = IsTosUpdatePending(PersistentDataHandler.Instance.Session.Account);
                        if (!NeedsTosAcceptance)
                        {
                            StartTimerForTokenRefresh();
                            if (null != SdkSilentSignInCompleted)
                            {
                                SdkSilentSignInCompleted(null);
                            }
                            else
                            {
                                if (null != LogInCompleted)
                                {
                                    LogInCompleted(null, PersistentDataHandler.Instance.Session.Account);
                                }
                            }
                        }
                        else
                        {
                            // With a silent handler attached, success is still reported, with
                            // TosCheckOnSdkSilentSignIn set. Without one, LaunchUi runs with its
                            // default UIWeCare type; because the account id is set, that opens
                            // panel 4 or 5 depending on OpenUpdatePasswordInCaseOfError.
                            if (null != SdkSilentSignInCompleted)
                            {
                                TosCheckOnSdkSilentSignIn = true;
                                SdkSilentSignInCompleted(null);
                            }
                            else
                            {
                                LaunchUi();
                            }
                        }
                    }
                    else if(TokenStore.GetALiveToken() != null)
                    {
                        SignInWithValidator(String.Empty, String.Empty, TokenStore.lastReturnedToken, true);
                    }
                    else if (TokenStore.GetAValidRefreshToken() != null)
                    {
                        SignInWithOAuth20RefreshToken(TokenStore.lastReturnedToken);
                    }
                    else
                    {
                        if (null == SdkSilentSignInCompleted)
                        {
                            if (null != LogInCompleted)
                            {
                                LogInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty), null);
                            }
                        }
                        else
                        {
                            SdkSilentSignInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty));
                        }
                    }
                }
                else
                {
                    // The shared store could not be checked out, so any valid session is cleared
                    // before not signed in is reported.
                    if(PersistentDataHandler.Instance.Session.HasValidSession())
                    {
                        ClearSession();
                    }
                    if (null == SdkSilentSignInCompleted)
                    {
                        if (null != LogInCompleted)
                        {
                            LogInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty), null);
                        }
                    }
                    else
                    {
                        SdkSilentSignInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty));
                    }
                }
            }
        }

        /// <summary>
        /// Credential sign-in. It throws ArgumentException for a null or empty name or password.
        /// Only the derived validator is sent, and the null token marks this attempt as manual in
        /// SignInWithValidator.
        /// </summary>
        internal void SignIn(string user, string password)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Username or Password cannot be empty.");
            }
            string validator = GenerateValidator(user, password);

            SignInWithValidator(user, validator, null);
        }

        /// <summary>
        /// Exchanges an OAuth 2.0 authorization code for tokens. On success, all three acceptance
        /// flags are forced true before finalization, so NeedsTosAcceptance ends false and the
        /// refresh timer starts. The partner id and name are then stored with the display name.
        /// </summary>
        internal void SignInWithAuthorizationCode(string code, string redirectUri, string partnerId, string partnerName)
        {
            Authentication authentication = new Authentication();
            authentication.SignInResponse += (ErrorData error, Account account) =>
            {
                ErrorData errorData = null;
                if (null == error)
                {
                    // In the confirm-password scenario, a returned account whose id differs from
                    // the stored one fails with "Confirm Purchase failed". Nothing is stored, and
                    // LogInCompleted is not sent.
                    if (IsConfirmPasswordScenario && !PersistentDataHandler.Instance.SharedData.AccountId.Equals(account.AccountId))
                    {
                        if (null != SignInCompleted)
                        {
                            SignInCompleted(new ErrorData("Confirm Purchase failed", null, null), null);
                        }
                        return;
                    }

                    if (account != null)
                    {
                        account.HasAcceptedTos = true;
                        account.HasAcceptedServiceSpecificTos = true;
                        account.HasAcceptedPrivacyPolicy = true;
                    }

                    // An I/O error from finalization goes to SignInCompleted and then to
                    // HandleOutOfMemoryException, which clears the session. A non-I/O error is
                    // carried on to the final events instead.
                    errorData = FinalizeAuthentication(account);
                    if (errorData != null && errorData.IsIOError())
                    {
                        if (null != SignInCompleted)
                        {
                            SignInCompleted(errorData, PersistentDataHandler.Instance.Session.Account);
                        }
                        HandleOutOfMemoryException(errorData);
                        return;
                    }

                    if (account != null)
                    {
                        // The stored display name prefers the email address over the user name.
                        // For example, an account with both set stores the email. The chained
                        // assignment updates the account and shared data together.
                        if (!string.IsNullOrEmpty(account.EmailAddress))
                        {
                            account.SignedInUserName = (PersistentDataHandler.Instance.SharedData.SignedInUserName = account.EmailAddress);
                        }
                        else if (!string.IsNullOrEmpty(account.UserName))
                        {
                            account.SignedInUserName = (PersistentDataHandler.Instance.SharedData.SignedInUserName = account.UserName);
                        }
                        PersistentDataHandler.Instance.SharedData.PartnerId = partnerId;
                        PersistentDataHandler.Instance.SharedData.PartnerName = partnerName;
                        // Persists the name and partner fields. A write I/O error follows the same
                        // path as a finalization failure.
                        errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                        if (errorData != null && errorData.IsIOError())
                        {
                            if (null != SignInCompleted)
                            {
                                SignInCompleted(errorData, PersistentDataHandler.Instance.Session.Account);
                            }
                            HandleOutOfMemoryException(errorData);
                            return;
                        }
                    }
                }
                else
                {
                    // On failure the session account is dropped, so both final events receive a
                    // null account.
                    errorData = error;
                    PersistentDataHandler.Instance.Session.Account = null;
                }
                
                if (null != SignInCompleted)
                {
                    SignInCompleted(errorData, PersistentDataHandler.Instance.Session.Account);
                }

                //Send Login Completed to client
                SendLogInCompletedToClient(errorData, PersistentDataHandler.Instance.Session.Account);

            };
            // Starts the exchange; the callback above runs when the response arrives.
            authentication.ExchangeAuthorizationCodeWithOAuth20Token(code, redirectUri);
        }

        /// <summary>
        /// Starts partner authentication. The handler is subscribed on every call and removes
        /// itself as its first step. A hash of the device unique id is sent in a deviceId header.
        /// The typed name and the previously stored name are recorded for the response handler.
        /// </summary>
        internal void SignInWithPartner(string partnerId, string partnerName, string user, string password)
        {
            if (_fedManager == null)
            {
                _fedManager = new FederationServiceManager();
            }
            _fedManager.PartnerAuthenticationComplete += PartnerAuthenticationResponseHandler;
            var fedClientHeader = new List<KeyValuePair<string, string>>();
            string deviceId = NoaCryptor.CreateHash(PhoneInformation.DeviceUniqueId);
            fedClientHeader.Add(new KeyValuePair<string, string> ("deviceId", deviceId));
            _emailOrUsernameEnteredByUser = user;
            _emailOrUsernameSignedInEarlier = PersistentDataHandler.Instance.SharedData.SignedInUserName;
            _fedManager.AuthenticateWithPartner(partnerId, partnerName, user, password, fedClientHeader);
        }

        /// <summary>
        /// Requires a prior SignInWithPartner to have created the federation manager. Caught
        /// exceptions are rethrown as the same types, with ex.ToString() as the message, so the
        /// details travel as text rather than as an InnerException.
        /// </summary>
        internal void CreateShadowAccount(MarketingUserOptionsData marketingData)
        {
            if (_fedManager == null)
            {
                throw new InvalidOperationException("Operation cannot be completed");
            }
            _fedManager.ShadowAccountCreationComplete += ShadowAccountCreationResponseHandler;
            try
            {
                _fedManager.CreateShadowAccount(marketingData);
            }
            catch (ArgumentNullException ex)
            {
                throw new ArgumentNullException(ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(ex.ToString());
            }
        }

        /// <summary>
        /// Requires partner info with an email. The validator is derived from the partner's email,
        /// not from the name the user typed, and is paired with the given password.
        /// </summary>
        internal void LinkPartnerAccountWithNokia(string password)
        {
            if (_fedManager == null || _fedManager.PartnerInfo == null || String.IsNullOrEmpty(_fedManager.PartnerInfo.Email))
            {
                throw new InvalidOperationException("Operation cannot be completed");
            }
            _fedManager.AccountLinkingComplete += PartnerAccountLinkingResponseHandler;
            try
            {
                _fedManager.LinkWithNokiaAccount(GenerateValidator(_fedManager.PartnerInfo.Email, password));
            }
            catch (ArgumentNullException ex)
            {
                throw new ArgumentNullException(ex.ToString());
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(ex.ToString());
            }
        }

        /// <summary>
        /// Posts to each stored sign-out notification URL and counts the outstanding responses. It
        /// then clears the URL store and the session and recreates storage, keeping four shared
        /// fields. SignOutCompleted is raised from a thread-pool wait only when
        /// sendSignOutCompletedEvent is true; FinalizeAuthentication uses false.
        /// </summary>
        internal void SignOut(bool sendSignOutCompletedEvent = true)
        {
            NoaGenericResponseHandler responseHandler = null;
            int requestCount = 0;
            var urlQueue = SignoutNotifyUrlStore.CreateNotificationRequestQueue();
            if (urlQueue != null && urlQueue.Count > 0)
            {
                requestCount = urlQueue.Count;
                foreach (var url in urlQueue)
                {
                    RequestBuilder<DataClass> signoutNotifyRequest = new RequestBuilder<DataClass>("POST", url, null, null, null, null, null, false);
                    HttpManager httpManager = new HttpManager(signoutNotifyRequest);
                    // One handler instance is created on the first loop pass and reused for every
                    // request. Each response, success or error, decrements the requestCount
                    // captured by the lambda.
                    httpManager.RequestComplete += responseHandler = responseHandler ?? new NoaGenericResponseHandler((error) => { requestCount--; });
                    httpManager.Execute();
                }
            }
            // The store is cleared after the requests are queued, but the queue was built
            // beforehand, so those requests still go out.
            SignoutNotifyUrlStore.ClearStore();
            // ClearSession with its default true drops the session account, deletes the
            // application store and refreshes the token-store keys.
            ClearSession();
            // These four values are captured before RecreateStorage resets shared data. They are
            // put back only if recreation succeeded.
            string cacheCleanUpUserName = PersistentDataHandler.Instance.SharedData.SignedInUserName;
            bool cacheCleanUpHasWelcomedUseru = PersistentDataHandler.Instance.SharedData.HasWelcomedUser;
            TimeSpan cacheCleanUpTimeOffset = PersistentDataHandler.Instance.SharedData.NokiaServerTimeOffset;
            string cacheCleanUpSIMDataCache = PersistentDataHandler.Instance.SharedData.SIMDataCache;
            ErrorData errorData = PersistentDataHandler.Instance.RecreateStorage();

            if (null == errorData)
            {
                PersistentDataHandler.Instance.SharedData.SignedInUserName = cacheCleanUpUserName;
                PersistentDataHandler.Instance.SharedData.HasWelcomedUser = cacheCleanUpHasWelcomedUseru;
                PersistentDataHandler.Instance.SharedData.NokiaServerTimeOffset = cacheCleanUpTimeOffset;
                PersistentDataHandler.Instance.SharedData.SIMDataCache = cacheCleanUpSIMDataCache;

                // If shared data still carries a partner id or name after recreation, the
                // remembered user name and the pre-account data are dropped as well.
                if (!String.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.PartnerId) || !String.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.PartnerName))
                {
                    PersistentDataHandler.Instance.SharedData.SignedInUserName = string.Empty;
                    PreAccountData = null;
                }

                // Persists the restored values. This runs only when recreation returned no error.
                errorData = PersistentDataHandler.Instance.WriteToSharedStore();
            }

            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
                {
                    //Will Wait till the requests are sent for maximum 60 sec
                    if (sendSignOutCompletedEvent)
                    {
                        // Polling is limited to 30 rounds of 2000 ms, so this waits at most 60
                        // seconds for the notification requests to finish before SignOutCompleted
                        // is raised. It runs on a thread-pool thread, so the sleeps do not block
                        // the dispatcher thread.
                        int count = 30;
                        while (requestCount != 0)
                        {
                            if (count == 0)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(2000);
                            count--;
                        }
                        // The counter is reset after the wait ends, whether all responses arrived
                        // or the 30 rounds ran out.
                        requestCount = 0;
                        // The event is marshalled to the dispatcher so that handlers run on the UI
                        // thread. It always carries a null error, even if recreating storage
                        // failed.
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            if (null != SignOutCompleted)
                            {
                                SignOutCompleted(null);
                            }
                        });
                    }
                });
        }

        /// <summary>
        /// With a valid session, the country and language arguments are ignored and the account's
        /// values are used. If the account lacks either one, the profile is downloaded first and
        /// the URLs are requested from the handler. Without a session, the caller must pass both
        /// values or get ArgumentException.
        /// </summary>
        internal void RetrieveTermsAndPolicyUrl(string country, string language, URLFormat tosPpFormat)
        {
            NoaGenericResponseHandler handlerProfileInfoRetrievalCompleted = null;
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                if (string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Country) || string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Language))
                {
                    // The handler removes itself when it runs, so it answers only one
                    // ProfileInfoRetrievalCompleted event.
                    ProfileInfoRetrievalCompleted += handlerProfileInfoRetrievalCompleted = handlerProfileInfoRetrievalCompleted ?? new NoaGenericResponseHandler((error) =>
                    {
                        ProfileInfoRetrievalCompleted -= handlerProfileInfoRetrievalCompleted;
                        if (error == null)
                        {
                            country = PersistentDataHandler.Instance.Session.Account.Country;
                            language = PersistentDataHandler.Instance.Session.Account.Language;
                            RetrieveTermsAndPolicyUrls(country, language, tosPpFormat);
                        }
                        else
                        {
                            // A failed profile download is reported through
                            // TosUrlRetreivalCompleted with null URLs, and only when that event
                            // has a handler.
                            if (null == TosUrlRetreivalCompleted)
                            {
                                return;
                            }
                            TosUrlRetreivalCompleted(error, null);
                        }
                    });
                    // The handler above runs when RetrieveProfileInfo raises
                    // ProfileInfoRetrievalCompleted. It does so after a successful download that
                    // changed a stored name, language or country while no terms acceptance is
                    // pending.
                    RetrieveProfileInfo();
                }
                else
                {
                    country = PersistentDataHandler.Instance.Session.Account.Country;
                    language = PersistentDataHandler.Instance.Session.Account.Language;
                    RetrieveTermsAndPolicyUrls(country, language, tosPpFormat);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(language) || string.IsNullOrEmpty(country))
                {
                    throw new ArgumentException("Language or Country cannot be empty.");
                }
                RetrieveTermsAndPolicyUrls(country, language, tosPpFormat);
            }
        }

        /// <summary>
        /// When called from account management, OpenUpdatePasswordInCaseOfError is set first; a
        /// successful confirmation clears it, and while it stays set, LaunchUi(UIWeCare) opens
        /// panel 4. A remembered user name is required, otherwise InvalidOperationException is
        /// thrown.
        /// </summary>
        internal void ValidatePassword(string password, ConfirmPasswordState confirmPasswordState)
        {
            if (confirmPasswordState == ConfirmPasswordState.AccountManagement)
            {
                PersistentDataHandler.Instance.SharedData.OpenUpdatePasswordInCaseOfError = true;
            }
            if (!string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.SignedInUserName))
            {
                ConfirmPasswordWithNokiaAccount(password, confirmPasswordState);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns the account's last sign-in time converted to UTC, and throws when no valid
        /// session exists.
        /// </summary>
        internal DateTime LastManualSignInTimestamp()
        {
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                return PersistentDataHandler.Instance.Session.Account.LastSignInTimestamp.ToUniversalTime();
            }
            else
                throw new DormeVoInvalidAuthenticationSessionException("Session does not exist.");
        }

        /// <summary>
        /// The server is asked for the consent variant only when both device and SIM data are
        /// present and valid. Otherwise, Preticked is answered synchronously with a null error,
        /// before this method returns.
        /// </summary>
        internal void RetreiveConsentVariantType()
        {
            if (null != _deviceData && null != _simData && _deviceData.HasValidData() && _simData.HasValidData())
            {
                SingleMarketingConsent singleMarketingConsentHolder = new SingleMarketingConsent();

                singleMarketingConsentHolder.ConsentInfoResponseCompleted += (error, consentData) =>
                    {
                        if (null != ConsentVariantRetreivalCompleted)
                        {
                            ConsentVariantRetreivalCompleted(error, consentData);
                        }
                    };

                singleMarketingConsentHolder.RetreiveConsentVariant();
            }
            else
            {
                //If we are not able to get the device IMEI or the SIM IMSI, we will bug the user with pre ticked consent.
                SingleMarketingConsentData singleMarketingConsentData = new SingleMarketingConsentData();
                singleMarketingConsentData.ConsentQueryVariant = ConsentType.Preticked;
                if (null != ConsentVariantRetreivalCompleted)
                {
                    ConsentVariantRetreivalCompleted(null, singleMarketingConsentData);
                }
            }
        }

        /// <summary>
        /// Requests a new captcha. Its id is kept for CreateAccount and RecoverPassword, and only
        /// the image goes to listeners. A null response yields a null image, and the previous id is
        /// then kept.
        /// </summary>
        internal void RetrieveCaptcha()
        {
            Captcha captchaHolder = new Captcha();
            captchaHolder.CaptchaResponseCompleted += (error, captchadata) =>
            {
                if (null != CaptchaResponseImageCompleted)
                {
                    if (captchadata != null)
                    {
                        _captchaId = captchadata.captchaId;
                        CaptchaResponseImageCompleted(error, captchadata.ImageData);
                    }
                    else
                    {
                        CaptchaResponseImageCompleted(error, null);
                    }
                }
            };
            captchaHolder.CreateCaptcha();
        }

        /// <summary>
        /// Throws ArgumentException for null data. A service tag is built only from valid device
        /// data; the SIM parts are optional, and a missing SIM gives a null hashed MSIN and empty
        /// MCC and MNC. The typed email is remembered for SignedInUserName.
        /// </summary>
        internal void CreateAccount(RegistrationData data)
        {
            if (null == data)
            {
                throw new ArgumentException("Registration data cannot be empty");
            }
            Registration registrationHolder = new Registration();
            string serviceTag = string.Empty;
            if (null != _deviceData && _deviceData.HasValidData())
            {
                serviceTag = ServiceTagGenerator.GenerateServiceTag(_deviceData.IMEI, _simData == null ? null : _simData.HashedMSIN,
                    _simData == null ? string.Empty : _simData.MCC, _simData == null ? string.Empty : _simData.MNC);
            }
            _emailOrUsernameEnteredByUser = data.UserData.Email;
            // The captcha id from the last RetrieveCaptcha is attached, so a captcha must be
            // fetched before registering if the server requires one.
            data.CaptchaId = _captchaId;
            registrationHolder.RegistrationResponseEvent += RegistrationResponseHandler;
            registrationHolder.CreateAccount(data, serviceTag);
        }

        /// <summary>
        /// Builds the same optional service tag as CreateAccount and sends it with the stored
        /// captcha id and the text the user entered. The captcha id is cleared once recovery
        /// answers, whatever the result.
        /// </summary>
        internal void RecoverPassword(string contact, string captchaText = null)
        {
            PasswordRecovery passwordRecovery = new PasswordRecovery();
            passwordRecovery.PasswordRecoveryCompleted += (error) =>
            {
                _captchaId = string.Empty;
                if (null != PasswordRecoveryCompleted)
                {
                    PasswordRecoveryCompleted(error);
                }
            };
            string serviceTag = string.Empty;
            if (null != _deviceData && _deviceData.HasValidData())
            {
                serviceTag = ServiceTagGenerator.GenerateServiceTag(_deviceData.IMEI, _simData == null ? null : _simData.HashedMSIN,
                    _simData == null ? string.Empty : _simData.MCC, _simData == null ? string.Empty : _simData.MNC);
            }
            passwordRecovery.ResetPassword(contact, serviceTag, _captchaId, captchaText);
        }

        /// <summary>
        /// Persists the welcome flag and returns the storage write error, or null when the write
        /// succeeded.
        /// </summary>
        internal ErrorData SetWelcomeBackState(bool state)
        {
            PersistentDataHandler.Instance.SharedData.HasWelcomedUser = state;
            return PersistentDataHandler.Instance.WriteToSharedStore();
        }

        /// <summary>
        /// Throws when no account id is stored; otherwise it returns true exactly when a partner id
        /// was recorded at sign-in.
        /// </summary>
        internal bool IsUserSignedInWithIdp()
        {
            if (!String.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
            {
                return !String.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.PartnerId);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Chooses a container panel and navigates on the dispatcher, so navigation happens later
        /// while any exception is thrown synchronously. Account management and confirm-password
        /// need a session, although confirm-password also accepts a stored account id. UIWeCare
        /// with an account id opens panel 4 or 5. UISignIn needs a prior silent sign-in and no
        /// session. UIWeCare without an account id opens panel 6 when terms are pending. Everything
        /// else uses the enum value as the panel.
        /// </summary>
        internal void LaunchUi(NoAUIType uiType = NoAUIType.UIWeCare)
        {
            if (uiType == NoAUIType.UIAccountMgmt || uiType == NoAUIType.UIConfirmPassword)
            {
                if (PersistentDataHandler.Instance.Session.HasValidSession())
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                        // The panel number is the integer value of the enum. If the root visual is
                        // not a frame, nothing happens.
                        if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=" + (int)uiType, UriKind.Relative));
                    });
                }
                else if (uiType == NoAUIType.UIConfirmPassword)
                {
                    if (!string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
                    {
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                            if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=" + (int)uiType, UriKind.Relative));
                        });
                    }
                    else
                    {
                        throw new InvalidOperationException("Session does not exist.");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Session does not exist.");
                }
            }
            else if (uiType == NoAUIType.UIWeCare && !String.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
            {
                // The panel is chosen by OpenUpdatePasswordInCaseOfError alone: 4 when it is set,
                // 5 otherwise.
                if (PersistentDataHandler.Instance.SharedData.OpenUpdatePasswordInCaseOfError)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                        if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=4", UriKind.Relative));
                    });
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                        if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=5", UriKind.Relative));
                    });
                }
            }
            else if (uiType == NoAUIType.UISignIn)
            {
                if (_hasPerformedSilentSignIn)
                {
                    if (!PersistentDataHandler.Instance.Session.HasValidSession())
                    {
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                            if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=" + (int)uiType, UriKind.Relative));
                        });
                    }
                    else
                    {
                        throw new InvalidOperationException("Session already exists.");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Silent SignIn must be performed before calling LaunchUI");
                }
            }
            else if (uiType == NoAUIType.UIWeCare && NeedsTosAcceptance)
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                    if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=6", UriKind.Relative));
                });
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
                    if (frame != null) frame.Navigate(new Uri("/Nokia.Noa.Sdk;component/View/ContainerPage.xaml?panel=" + (int)uiType, UriKind.Relative));
                });
            }
        }

        /// <summary>
        /// Marks the in-memory account as having accepted all three terms before the request is
        /// sent, then asks the server to record it. It needs a session account. PendingTOS in
        /// shared data is cleared only after the server succeeds.
        /// </summary>
        internal void UpdateTosInfo()
        {
            PersistentDataHandler.Instance.Session.Account.HasAcceptedPrivacyPolicy = true;
            PersistentDataHandler.Instance.Session.Account.HasAcceptedServiceSpecificTos = true;
            PersistentDataHandler.Instance.Session.Account.HasAcceptedTos = true;
            TosManager tosManager = new TosManager();
            tosManager.UpdateTosResponse += (error) =>
            {
                if (error == null)
                {
                    PersistentDataHandler.Instance.SharedData.PendingTOS = false;
                    // A storage write error replaces the null result, so TosUpdateCompleted
                    // reports the I/O failure, which HandleOutOfMemoryException then handles.
                    error = PersistentDataHandler.Instance.WriteToSharedStore();
                }
                if (null != TosUpdateCompleted)
                {
                    TosUpdateCompleted(error);
                }
                if (error != null && error.IsIOError())
                {
                    HandleOutOfMemoryException(error);
                }
            };
            tosManager.UpdateTos();
        }

        /// <summary>
        /// Raises LogInCompleted. With sendProfileUpdate, the profile is downloaded when both
        /// language and country are empty; otherwise ProfileInfoRetrievalCompleted(null) is raised
        /// straight away, which requires a session account. Releasing _fedManager ends any partner
        /// flow still in progress.
        /// </summary>
        internal void FireSignInResponse(ErrorData error, Account account = null, bool sendProfileUpdate = false)
        {
            if (null != LogInCompleted)
            {
                LogInCompleted(error, account);
            }
            if (sendProfileUpdate)
            {
                if (String.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Language) && String.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Country))
                {
                    RetrieveProfileInfo();
                }
                else
                {
                    if (!(null == ProfileInfoRetrievalCompleted))
                    {
                        ProfileInfoRetrievalCompleted(null);
                    }
                }
            }
            _fedManager = null;
        }

        /// <summary>
        /// A missing token store does a full ClearSession and deletes the application store. A
        /// store without this client's consumer key only blanks the account's tokens. It returns
        /// true whenever an entry exists, without checking its expiry.
        /// </summary>
        internal bool IsValidTokenAvailableInSharedStore()
        {
            Dictionary<string, TokenStoreData> tokenData = TokenStore.GetStoreData();
            if (tokenData == null)
            {
                ClearSession();
                return false;
            }
            else
            {
                if (!tokenData.ContainsKey(ClientConfig.ConsumerKey))
                {
                    ClearSession(false);
                    return false;
                }
            }
            return true;
        }

        internal void GenerateIdpListDataDownloadStartEvent()
        {
            if (null != IdpListDataDownloadStart)
            {
                IdpListDataDownloadStart(null);
            }
        }

        /// <summary>
        /// Handles both manual and silent sign-in. A null token means manual: the typed name is
        /// stored and any partner is cleared. SignInCompleted is always raised. When a silent
        /// handler is attached, it is raised last instead of LogInCompleted; otherwise
        /// LogInCompleted is sent only when no terms are pending, and a silent attempt with pending
        /// terms launches the UI.
        /// </summary>
        private void SignInWithValidator(string username, string validator, TokenStoreData token, bool isSilent = false)
        {
            {
                Authentication authentication = new Authentication();
                authentication.SignInResponse += (error, account) =>
                {
                    ErrorData errorData = null;
                    if (null == error)
                    {
                        if (token == null)
                        {
                            PersistentDataHandler.Instance.SharedData.SignedInUserName = _emailOrUsernameEnteredByUser;
                            PersistentDataHandler.Instance.SharedData.PartnerId = string.Empty;
                            PersistentDataHandler.Instance.SharedData.PartnerName = string.Empty;
                        }

                        //Update session details
                        ErrorData signInErrorData = FinalizeAuthentication(account);
                        // Unlike the partner handlers, which check IsIOError, any non-null
                        // finalization result here is reported and passed to
                        // HandleOutOfMemoryException.
                        if (signInErrorData != null)
                        {
                            if (null != SignInCompleted)
                            {
                                SignInCompleted(signInErrorData, PersistentDataHandler.Instance.Session.Account);
                            }
                            HandleOutOfMemoryException(signInErrorData);
                            return;
                        }
                    }
                    else
                    {
                        // A silent failure from the network or an unknown error keeps the session
                        // and passes the error on, so a temporary outage does not sign the user
                        // out. Any other silent failure becomes errorNotSignedIn, and the tokens
                        // are blanked.
                        if (isSilent)
                        {
                            if (IsErrorInNetwork(error))
                            {
                                errorData = error;
                            }
                            else if (error.ClientErrorCode() == ErrorStatus.E_UNKNOWN_ERROR)
                            {
                                errorData = error;
                            }
                            else
                            {
                                errorData = new ErrorData("errorNotSignedIn", string.Empty, string.Empty);
                                PersistentDataHandler.Instance.Session.Account = null;

                                // ClearSession(false) blanks the tokens but keeps the account data
                                // in the application store; only a write error from that step
                                // aborts the callback.
                                ErrorData signInErrorData = ClearSession(false);
                                if (signInErrorData != null)
                                {
                                    HandleOutOfMemoryException(signInErrorData);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A manual failure drops the session account and passes the server's
                            // error on unchanged.
                            errorData = error;
                            PersistentDataHandler.Instance.Session.Account = null;
                        }
                    }

                    if (null != SignInCompleted)
                    {
                        SignInCompleted(errorData, PersistentDataHandler.Instance.Session.Account);
                    }
                    bool fireSignInCompletedCallback = false;
                    if (null != SdkSilentSignInCompleted)
                    {
                        fireSignInCompletedCallback = true;
                    }
                    if (!NeedsTosAcceptance)
                    {
                        if (!fireSignInCompletedCallback)
                        {
                            //Send Login Completed to client
                            SendLogInCompletedToClient(errorData, PersistentDataHandler.Instance.Session.Account);
                        }
                    }
                    else
                    {
                        if (isSilent)
                        {
                            if (fireSignInCompletedCallback)
                            {
                                TosCheckOnSdkSilentSignIn = true;
                            }
                            else
                            {
                                LaunchUi(NoAUIType.UIWeCare);
                            }
                        }
                    }
                    if (fireSignInCompletedCallback)
                    {
                        SdkSilentSignInCompleted(errorData);
                    }
                };
                // These are set before the request starts, so the callback sees them. The earlier
                // name is captured before a success overwrites SignedInUserName.
                _emailOrUsernameEnteredByUser = username;
                _emailOrUsernameSignedInEarlier = PersistentDataHandler.Instance.SharedData.SignedInUserName;
                authentication.SignIn(username, validator, token);
            }
        }

        /// <summary>
        /// Handles the partner authentication response. If the partner identity maps to an existing
        /// account, the engine signs in and finalizes. Otherwise, listeners learn whether to link
        /// or create a shadow account, and _fedManager is kept for that next call. In the
        /// confirm-password scenario an error leaves the session intact.
        /// </summary>
        private void PartnerAuthenticationResponseHandler(ErrorData error)
        {
            // The handler unsubscribes itself first, so repeated SignInWithPartner calls do not
            // stack handlers.
            _fedManager.PartnerAuthenticationComplete -= PartnerAuthenticationResponseHandler;
            bool accountFound = false;
            if (error == null)
            {
                if (_fedManager.AccountInfo != null && !String.IsNullOrEmpty(_fedManager.AccountInfo.AccountId))
                {
                    if (IsConfirmPasswordScenario && !PersistentDataHandler.Instance.SharedData.AccountId.Equals(_fedManager.AccountInfo.AccountId))
                    {
                        if (null != SignInCompleted)
                        {
                            SignInCompleted(new ErrorData("Confirm Purchase failed", null, null), null);
                        }
                        return;
                    }
                    // Partner sign-ins store the typed name together with the partner id and name,
                    // which IsUserSignedInWithIdp and IdpUsedForLastSignIn later read.
                    PersistentDataHandler.Instance.SharedData.SignedInUserName = _emailOrUsernameEnteredByUser;
                    PersistentDataHandler.Instance.SharedData.PartnerId = _fedManager.PartnerId;
                    PersistentDataHandler.Instance.SharedData.PartnerName = _fedManager.PartnerName;

                    accountFound = true;
                    ErrorData serviceErrorData = FinalizeAuthentication(_fedManager.AccountInfo);
                    if (serviceErrorData != null && serviceErrorData.IsIOError())
                    {
                        if (null != SignInCompleted)
                        {
                            SignInCompleted(serviceErrorData, PersistentDataHandler.Instance.Session.Account);
                        }
                        HandleOutOfMemoryException(serviceErrorData);
                        return;
                    }
                }
            }
            else
            {
                if (!IsConfirmPasswordScenario)
                {
                    PersistentDataHandler.Instance.Session.Account = null;
                }
            }

            if (accountFound)
            {
                NacLogger.Log("use_fbret", null);
                if (null != SignInCompleted)
                {
                    SignInCompleted(null, PersistentDataHandler.Instance.Session.Account);
                }
                // LogInCompleted is held back while terms acceptance is pending, as in the other
                // interactive sign-ins.
                if (!NeedsTosAcceptance)
                {
                    SendLogInCompletedToClient(null, PersistentDataHandler.Instance.Session.Account);
                }
                _fedManager = null;
            }
            else
            {
                if (null != PartnerAuthenticationCompleted)
                {
                    PartnerAuthenticationState authenticationState = PartnerAuthenticationState.None;
                    // With an error the state stays None; otherwise NokiaAccountExists selects
                    // between linking and shadow-account creation.
                    if (error == null)
                    {
                        if (_fedManager.NokiaAccountExists)
                        {
                            authenticationState = PartnerAuthenticationState.LinkAccount;
                            NacLogger.Log("use_fblnk", null);
                        }
                        else
                        {
                            authenticationState = PartnerAuthenticationState.ShadowAccount;
                            NacLogger.Log("use_fbshd", null);
                        }
                    }
                    PartnerAuthenticationCompleted(error, authenticationState, _fedManager.PartnerInfo);
                }
            }
        }

        /// <summary>
        /// Completes shadow-account creation. After finalization it calls UpdateTosInfo, which
        /// marks the account as accepted. Because FinalizeAuthentication may have set
        /// NeedsTosAcceptance and skipped the timer, the flag is cleared and the timer started
        /// here. LogInCompleted is not held back for terms on this path.
        /// </summary>
        private void ShadowAccountCreationResponseHandler(ErrorData error, Account account)
        {
            _fedManager.ShadowAccountCreationComplete -= ShadowAccountCreationResponseHandler;
            if (error == null)
            {
                // This reads _fedManager.AccountInfo for the id comparison rather than the account
                // passed into the handler.
                if (IsConfirmPasswordScenario && !PersistentDataHandler.Instance.SharedData.AccountId.Equals(_fedManager.AccountInfo.AccountId))
                {
                    if (null != SignInCompleted)
                    {
                        SignInCompleted(new ErrorData("Confirm Purchase failed", null, null), null);
                    }
                    return;
                }

                PersistentDataHandler.Instance.SharedData.SignedInUserName = _emailOrUsernameEnteredByUser;
                PersistentDataHandler.Instance.SharedData.PartnerId = _fedManager.PartnerId;
                PersistentDataHandler.Instance.SharedData.PartnerName = _fedManager.PartnerName;
                ErrorData shadowACErrorData = FinalizeAuthentication(account);
                if (shadowACErrorData != null && shadowACErrorData.IsIOError())
                {
                    if (null != SignInCompleted)
                    {
                        SignInCompleted(shadowACErrorData, PersistentDataHandler.Instance.Session.Account);
                    }
                    HandleOutOfMemoryException(shadowACErrorData);
                    return;
                }
                UpdateTosInfo(); // Shadow Account Creation should send  the Tosupdate as part of the flow
                if (NeedsTosAcceptance)
                { 
                    NeedsTosAcceptance = false; 
                    StartTimerForTokenRefresh(); 
                }   
                _fedManager = null;
            }
            else
            {
                if (!IsConfirmPasswordScenario)
                {
                    PersistentDataHandler.Instance.Session.Account = null;
                }
            }

            if (null != SignInCompleted)
            {
                SignInCompleted(error, PersistentDataHandler.Instance.Session.Account);
            }
            //Send Login Completed to client
            SendLogInCompletedToClient(error, PersistentDataHandler.Instance.Session.Account);
        }

        /// <summary>
        /// Completes linking a partner identity to an existing account. It follows the
        /// shadow-account path but without the terms update, so LogInCompleted is held back while
        /// acceptance is pending.
        /// </summary>
        private void PartnerAccountLinkingResponseHandler(ErrorData error, Account account)
        {
            _fedManager.AccountLinkingComplete -= PartnerAccountLinkingResponseHandler;
            if (error == null)
            {
                if (IsConfirmPasswordScenario && !PersistentDataHandler.Instance.SharedData.AccountId.Equals(_fedManager.AccountInfo.AccountId))
                {
                    if (null != SignInCompleted)
                    {
                        SignInCompleted(new ErrorData("Confirm Purchase failed", null, null), null);
                    }
                    return;
                }

                PersistentDataHandler.Instance.SharedData.SignedInUserName = _emailOrUsernameEnteredByUser;
                PersistentDataHandler.Instance.SharedData.PartnerId = _fedManager.PartnerId;
                PersistentDataHandler.Instance.SharedData.PartnerName = _fedManager.PartnerName;
                ErrorData linkingErrorData = FinalizeAuthentication(account);
                if (linkingErrorData != null && linkingErrorData.IsIOError())
                {
                    if (null != SignInCompleted)
                    {
                        SignInCompleted(linkingErrorData, PersistentDataHandler.Instance.Session.Account);
                    }
                    HandleOutOfMemoryException(linkingErrorData);
                    return;
                }
                _fedManager = null;

            }
            else
            {
                if (!IsConfirmPasswordScenario)
                {
                    PersistentDataHandler.Instance.Session.Account = null;
                }
            }

            if (null != SignInCompleted)
            {
                SignInCompleted(error, PersistentDataHandler.Instance.Session.Account);
            }
            if (!NeedsTosAcceptance)
            {
                //Send Login Completed to client
                SendLogInCompletedToClient(error, PersistentDataHandler.Instance.Session.Account);
            }
        }

        /// <summary>
        /// Exchanges a stored OAuth 2.0 refresh token. When the token belongs to another consumer
        /// key, that key and secret are used, and SignInResponseForSpecificClient stores the result
        /// under that key. A network failure keeps the session; any other failure reports
        /// errorNotSignedIn and drops the account. Event routing matches SignInWithValidator.
        /// </summary>
        private void SignInWithOAuth20RefreshToken(TokenStoreData tokenData)
        {
            Authentication authInstance = new Authentication();

            // True when the stored token was issued to this client. The request then sends null
            // key and secret, and the per-client callback is not subscribed.
            bool refreshAccessTokenUsingSavedConsumerData = tokenData.ConsumerKey == ClientConfig.ConsumerKey;

            if (!refreshAccessTokenUsingSavedConsumerData)
            {
                authInstance.SignInResponseForSpecificClient += (consumerkey, account) =>
                    {
                        // Saves the refreshed account under the other client's consumer key,
                        // separately from the SignInResponse handling below.
                        ErrorData error = TokenStore.RefreshKeys(false, consumerkey, account);
                    };
            }

            authInstance.SignInResponse += (error, account) =>
                {
                    ErrorData errorData = null;
                    bool fireSignInCompleteCallbackToSdkClient = false;
                    if (null == error)
                    {
                        ErrorData signInErrorData = FinalizeAuthentication(account);
                        if (signInErrorData != null)
                        {
                            if (null != SignInCompleted)
                            {
                                SignInCompleted(signInErrorData, PersistentDataHandler.Instance.Session.Account);
                            }
                            HandleOutOfMemoryException(signInErrorData);
                            return;
                        }

                    }
                    else
                    {
                        if (!IsErrorInNetwork(error))
                        {
                            errorData = new ErrorData("errorNotSignedIn", string.Empty, string.Empty);
                            if (PersistentDataHandler.Instance.Session != null)
                            {
                                PersistentDataHandler.Instance.Session.Account = null;
                            }
                        }
                        else
                        {
                                errorData = error;
                        }
                    }
                    if (null != SdkSilentSignInCompleted)
                    {
                        fireSignInCompleteCallbackToSdkClient = true;
                    }
                    if (!NeedsTosAcceptance)
                    {
                        if (!fireSignInCompleteCallbackToSdkClient)
                        {
                            SendLogInCompletedToClient(errorData, PersistentDataHandler.Instance.Session.Account);
                        }
                    }
                    else
                    {
                        if (fireSignInCompleteCallbackToSdkClient)
                        {
                            TosCheckOnSdkSilentSignIn = true;
                        }
                        else
                        {
                            LaunchUi(NoAUIType.UIWeCare);
                        }
                    }
                    if (fireSignInCompleteCallbackToSdkClient)
                    {
                        //Trigger event for sdk native client
                        SdkSilentSignInCompleted(errorData);
                    }
                };

            if (refreshAccessTokenUsingSavedConsumerData)
            {
                authInstance.SignInWithRefreshToken(tokenData.OAuth20RefreshToken, null, null);
            }
            else
            {
                authInstance.SignInWithRefreshToken(tokenData.OAuth20RefreshToken, tokenData.ConsumerKey, tokenData.ConsumerSecret);
            }
        }

        /// <summary>
        /// Signs in again with the remembered name and the given password. On success it replaces
        /// the session account, refreshes the keys, downloads the profile, recomputes the terms
        /// flag (persisting PendingTOS only when it changed) and updates device details. Storage
        /// failures are thrown as StorageIOException and caught below.
        /// </summary>
        private void ConfirmPasswordWithNokiaAccount(string password, ConfirmPasswordState confirmPasswordState)
        {
            Authentication authentication = new Authentication();
            string validator = GenerateValidator(SignedInUser, password);
            authentication.SignInResponse += (error, account) =>
            {
                try
                {
                    if (null == error)
                    {
                        ErrorData errorData = null;
                        PersistentDataHandler.Instance.SharedData.OpenUpdatePasswordInCaseOfError = false;
                        PersistentDataHandler.Instance.Session.Account = account;
                        errorData = TokenStore.RefreshKeys();
                        if (errorData != null)
                        {
                            if (errorData.IsIOError())
                            {
                                throw new StorageIOException(errorData);
                            }
                        }

                        RetrieveProfileInfo();


                        NeedsTosAcceptance = IsTosUpdatePending(account);
                        // The shared store is written only when the pending state actually
                        // changed, which avoids a write on every confirmation.
                        if (PersistentDataHandler.Instance.SharedData.PendingTOS != NeedsTosAcceptance)
                        {
                            PersistentDataHandler.Instance.SharedData.PendingTOS = NeedsTosAcceptance;
                            errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                            if (errorData != null)
                            {
                                if (errorData.IsIOError())
                                {
                                    throw new StorageIOException(errorData);
                                }
                            }
                        }

                        if (!NeedsTosAcceptance)
                        {
                            StartTimerForTokenRefresh();
                        }

                        UpdateDeviceDetails();
                    }
                    else
                    {
                        // A wrong password during account management leaves the session alone. In
                        // other cases a non-network failure clears the session and persists the
                        // shared store.
                        if (ConfirmPasswordState.AccountManagement != confirmPasswordState && !IsErrorInNetwork(error))
                        {
                            ClearSession();
                            ErrorData errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                            if (errorData != null)
                            {
                                if (errorData.IsIOError())
                                {
                                    throw new StorageIOException(errorData);
                                }
                            }
                        }
                    }
                }
                catch (StorageIOException exception)
                {
                    // The storage error replaces the callback's error, so listeners see the I/O
                    // failure instead of success.
                    error = exception._ErrorData;
                }
                if (null != PasswordValidationCompleted)
                {
                    PasswordValidationCompleted(error);
                }
                // LogInCompleted is held back while terms are pending; PasswordValidationCompleted
                // above is always raised.
                if (!NeedsTosAcceptance)
                {
                    SendLogInCompletedToClient(error, PersistentDataHandler.Instance.Session.Account);
                }
            };
            authentication.SignIn(SignedInUser, validator, null);
        }

        /// <summary>
        /// Completes registration. On success it stores the account with a derived country and the
        /// culture's language, starts the refresh timer, fills the shared data, refreshes the keys,
        /// forces a device update and downloads the profile. Any storage failure reports
        /// RegistrationCompleted with a null account and then HandleOutOfMemoryException.
        /// LogInCompleted is sent on success even while terms are pending.
        /// </summary>
        private void RegistrationResponseHandler(ErrorData error, Account account)
        {
            ErrorData errorData = null;
            if (null == error)
            {
                try
                {
                    ErrorData errorDataResult = null;
                    string ssimMCC = string.Empty;
                    // The country comes from the SIM's CountryCode when a SIM is present.
                    ssimMCC = Instance.SimData == null ? string.Empty : Instance.SimData.CountryCode;

                    if (string.IsNullOrEmpty(ssimMCC))
                    {
                        // The fallback takes the last hyphen-separated part of the culture name.
                        // For example, "en-US" gives "US" and "zh-Hans-CN" gives "CN", while a
                        // neutral name such as "fr" leaves the value empty.
                        if (CultureInfo.CurrentCulture.Name.Contains("-"))
                        {
                            string[] countryCode = CultureInfo.CurrentCulture.Name.Split('-');
                            ssimMCC = countryCode[countryCode.Length - 1];
                        }
                    }

                    PersistentDataHandler.Instance.Session.Account = account;
                    PersistentDataHandler.Instance.Session.Account.Country = ssimMCC;
                    PersistentDataHandler.Instance.Session.Account.Language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                    errorDataResult = PersistentDataHandler.Instance.WriteToApplicationStore();

                    if (errorDataResult != null && errorDataResult.IsIOError())
                    {
                        throw new StorageIOException(errorDataResult);
                    }

                    // The timer starts before the shared data is written; it only needs the
                    // session account that was just stored.
                    StartTimerForTokenRefresh();
                    PersistentDataHandler.Instance.SharedData.SignedInUserName = _emailOrUsernameEnteredByUser;
                    PersistentDataHandler.Instance.SharedData.AccountId = account.AccountId;
                    PersistentDataHandler.Instance.SharedData.LastLoginTimeStamp = account.LastSignInTimestamp;
                    PersistentDataHandler.Instance.SharedData.Language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                    PersistentDataHandler.Instance.SharedData.PartnerId = string.Empty;
                    PersistentDataHandler.Instance.SharedData.PartnerName = string.Empty;
                    PersistentDataHandler.Instance.SharedData.AccountType = account.AccountType;
                    PersistentDataHandler.Instance.SharedData.Country = ssimMCC;

                    errorDataResult = PersistentDataHandler.Instance.WriteToSharedStore();
                    if (errorDataResult != null && errorDataResult.IsIOError())
                    {
                        throw new StorageIOException(errorDataResult);
                    }
                    errorDataResult = TokenStore.RefreshKeys(false);
                    if (errorDataResult != null && errorDataResult.IsIOError())
                    {
                        throw new StorageIOException(errorDataResult);
                    }

                    // The forced update is logged with reason "A" by UpdateDeviceDetails.
                    UpdateDeviceDetails(true);
                    RetrieveProfileInfoForCreateAccount();
                }
                catch (StorageIOException exception)
                {
                    if (null != RegistrationCompleted)
                    {
                        RegistrationCompleted(exception._ErrorData, null);
                    }
                    HandleOutOfMemoryException(exception._ErrorData);
                    // This return skips the LogInCompleted logic below, because
                    // HandleOutOfMemoryException has already raised LogInCompleted.
                    return;
                }
            }
            else
            {
                PersistentDataHandler.Instance.Session.Account = null;
                errorData = error;
            }

            if (null != RegistrationCompleted)
            {
                RegistrationCompleted(errorData, PersistentDataHandler.Instance.Session.Account);
            }

            //Send Login Completed to client
            //In case of registration success - we are sending login complete event here irrespective of whether TOS update is pending or not
            //this is as per spec.
            //(Note: in case of Confirm purchase or account login - we will be blocking the login complete event if TOS update is pending
            //till the user has accepted the TOS update.
            if (errorData == null)
            {
                SendLogInCompletedToClient(null, PersistentDataHandler.Instance.Session.Account);
            }
            else
            {
                ErrorStatus errorStatus = errorData.ClientErrorCode();
                // Service-tag and captcha errors are only logged and not forwarded as
                // LogInCompleted; every other registration error is.
                if (errorStatus == ErrorStatus.E_SERVICETAG_ERROR || errorStatus == ErrorStatus.E_CAPTCHA_ERROR)
                {
                    Noa.Sdk.Utilities.Logger.Log(this, "RegistrationResponseHandler : " + errorData);
                }
                else
                {
                    SendLogInCompletedToClient(errorData, null);
                }
            }
        }

        /// <summary>
        /// Asks the server whether an account is already associated with this device and SIM, and
        /// only tries when both have valid data. Success pre-fills the remembered user name and
        /// clears the welcome flag. Failure empties the name and sets the flag. Either way the
        /// shared store is written and PreAccountRetreivalCompleted is raised.
        /// </summary>
        private void DetectPreAccount()
        {

            Logger.Log(this, "Start : UseCase : AutoDetect");
            if (null != _deviceData && null != _simData && _deviceData.HasValidData() && _simData.HasValidData())
            {
                PreAccountDetection preAccount = new PreAccountDetection();
                preAccount.PreAccountDetectionCompleted += (error, data) =>
                {
                    ErrorData errorData = null;
                    if (null == error)
                    {
                        _preAccountData = data;
                        PersistentDataHandler.Instance.SharedData.SignedInUserName = data.UserName;
                        PersistentDataHandler.Instance.SharedData.HasWelcomedUser = false;
                    }
                    else
                    {
                        PersistentDataHandler.Instance.SharedData.SignedInUserName = string.Empty;
                        PersistentDataHandler.Instance.SharedData.HasWelcomedUser = true;
                        errorData = error;
                    }
                    ErrorData writeErrorData = PersistentDataHandler.Instance.WriteToSharedStore();
                    // A write I/O error overrides the result, but the detected data is still
                    // passed along with it.
                    if (writeErrorData != null && writeErrorData.IsIOError())
                    {
                        errorData = writeErrorData;
                    }
                    Logger.Log(this, "Finish : UseCase : AutoDetect");

                    if (null != PreAccountRetreivalCompleted)
                    {
                        PreAccountRetreivalCompleted(errorData, _preAccountData);
                    }

                };

                preAccount.RetreivePreAccount();
            }
            else
            {
                // No valid device details to get into the PAD flow. Return back an error - implies user cannot be detected. 
                _preAccountData = null;
                // Without valid device data, errorUnknown is reported synchronously with null
                // data.
                if (null != PreAccountRetreivalCompleted)
                {
                    PreAccountRetreivalCompleted(new ErrorData("errorUnknown", string.Empty, string.Empty), _preAccountData);
                }
            }
        }

        /// <summary>
        /// Refreshes the session's tokens, and does nothing when there is no valid session. Success
        /// copies every token field and refreshes the keys; a self-initiated refresh also saves the
        /// application store, reschedules the timer and downloads the profile. A non-network
        /// failure wipes the tokens. TokenStateUpdated is always raised, and LogInCompleted only
        /// when the refresh was not self-initiated.
        /// </summary>
        private void RefreshToken(bool _selfInitiated = false)
        {
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                Authentication authentication = new Authentication();
                authentication.SignInResponse += (error, account) =>
                    {
                        if (null == error)
                        {
                            ErrorData errorData = null;
                            PersistentDataHandler.Instance.Session.Account.Oauth10Token = account.Oauth10Token;
                            PersistentDataHandler.Instance.Session.Account.TokenSecret = account.TokenSecret;
                            PersistentDataHandler.Instance.Session.Account.TokenExpiry = account.TokenExpiry;
                            PersistentDataHandler.Instance.Session.Account.TimeToLive = account.TimeToLive;
                            PersistentDataHandler.Instance.Session.Account.Oauth20Token = account.Oauth20Token;
                            PersistentDataHandler.Instance.Session.Account.OAuth20RefreshToken = account.OAuth20RefreshToken;
                            errorData = TokenStore.RefreshKeys();
                            if (_selfInitiated)
                            {
                                errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                                StartTimerForTokenRefresh();
                                RetrieveProfileInfo();
                            }
                            UpdateDeviceDetails();
                        }
                        else
                        {
                            if (!IsErrorInNetwork(error))
                            {
                                if (PersistentDataHandler.Instance.Session != null && PersistentDataHandler.Instance.Session.Account != null)
                                {
                                    PersistentDataHandler.Instance.Session.Account.TokenSecret = PersistentDataHandler.Instance.Session.Account.Oauth20Token = PersistentDataHandler.Instance.Session.Account.Oauth10Token = string.Empty;
                                    PersistentDataHandler.Instance.Session.Account.TokenExpiry = new DateTime();
                                    PersistentDataHandler.Instance.Session.Account.TimeToLive = 0;
                                    if (_selfInitiated)
                                    {
                                        ErrorData errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                                    }
                                }
                                ErrorStatus errorStatus = error.ClientErrorCode();
                                // On E_NOT_AUTHORIZED the token-store keys are refreshed, with the
                                // true flag used only when the refresh was not self-initiated.
                                if (errorStatus == ErrorStatus.E_NOT_AUTHORIZED)
                                {
                                    if (_selfInitiated)
                                    {
                                        TokenStore.RefreshKeys();
                                    }
                                    else
                                    {
                                        TokenStore.RefreshKeys(true);
                                    }
                                }
                            }
                        }
                        if (null != TokenStateUpdated)
                        {
                            TokenStateUpdated(error, PersistentDataHandler.Instance.Session.Account);
                        }
                        if (!_selfInitiated)
                        {
                            SendLogInCompletedToClient(error, PersistentDataHandler.Instance.Session.Account);
                        }
                    };
                authentication.RefreshAccount();
            }
        }

        /// <summary>
        /// Runs on the dispatcher. With a valid session, it schedules a refresh 900 seconds before
        /// the offset-corrected expiry, or refreshes at once when less time remains. Without a
        /// session, it stops and discards the timer. The selfInitiated value is passed on only to
        /// the immediate refresh.
        /// </summary>
        internal void StartTimerForTokenRefresh(bool selfInitiated = true)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_timerForTokenRefresh == null)
                {
                    _timerForTokenRefresh = new DispatcherTimer();
                    _timerForTokenRefresh.Tick += new EventHandler(TokenRefreshTimerTick);
                }
                if (PersistentDataHandler.Instance.Session.Account != null && PersistentDataHandler.Instance.Session.HasValidSession())
                {
                    // The server time offset is subtracted from the expiry before comparing with
                    // UTC now. For example, with an expiry 7200 seconds away and a zero offset,
                    // the result is 7200.
                    double tokenExpiryInSeconds = (PersistentDataHandler.Instance.Session.Account.TokenExpiry.Subtract(NoaEngine.Instance.ServerTimeOffset) - DateTime.UtcNow).TotalSeconds;
                    if (tokenExpiryInSeconds > 900)
                    {
                        if (_timerForTokenRefresh.IsEnabled)
                        {
                            _timerForTokenRefresh.Stop();
                        }

                        // Start a timer to refresh token 15 minutes prior to expiry.
                        // TimeSpan.FromSeconds has a max value constraint that breaks. 
						try
						{	
							// For 7200 seconds remaining, the interval is 7200 - 900 = 6300
							// seconds, so the tick fires 15 minutes before expiry. Any exception
							// here is reported and the timer is left stopped.
							_timerForTokenRefresh.Interval = new TimeSpan(0,0,(int)tokenExpiryInSeconds - 900);
							_timerForTokenRefresh.Start();
						}
						catch(Exception e)
						{
							NoaUtility.SendSystemErrorNacEvent(e);
						}
                    }
                    else
                    {
                        // With 900 seconds or less remaining, for example 600, the token is
                        // refreshed immediately.
                        RefreshToken(selfInitiated);
                    }
                }
                else
                {
                    if (_timerForTokenRefresh.IsEnabled)
                    {
                        _timerForTokenRefresh.Stop();
                    }
                    // The timer is discarded, and the next call creates a new one with a fresh
                    // Tick subscription.
                    _timerForTokenRefresh = null;
                }
            });
        }

        /// <summary>
        /// Stops the timer so that each schedule fires once. A successful self-initiated refresh
        /// reschedules it through StartTimerForTokenRefresh.
        /// </summary>
        private void TokenRefreshTimerTick(object sender, EventArgs e)
        {
            if (_timerForTokenRefresh.IsEnabled)
            {
                _timerForTokenRefresh.Stop();
            }
            RefreshToken(true);
        }

        /// <summary>
        /// Relays the terms and privacy URL response unchanged to TosUrlRetreivalCompleted.
        /// </summary>
        private void RetrieveTermsAndPolicyUrls(string country, string language, URLFormat format)
        {
            TosManager tosManager = new TosManager();
            tosManager.RetrieveTosResponse += (error, tosurls) =>
            {
                if (null != TosUrlRetreivalCompleted)
                {
                    TosUrlRetreivalCompleted(error, tosurls);
                }
            };
            tosManager.RetrieveTermsAndPolicyUrls(country, language, format);
        }

        /// <summary>
        /// Downloads the profile into the session account, but only with a valid session. On
        /// success it saves the application store and copies the name, language and country into
        /// shared data, but only when one of them differs. ProfileInfoRetrievalCompleted is raised
        /// only in that changed case and only when no terms are pending; a failed download raises
        /// nothing.
        /// </summary>
        private void RetrieveProfileInfo()
        {
            Logger.Log(this, "Start : UseCase : ProfileDownload");
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                ProfileManager profileManager = new ProfileManager();
                profileManager.RetrieveProfileInfoResponse += (error) =>
                    {
                        ErrorData errorData = null;
                        if (null == error)
                        {
                            if (PersistentDataHandler.Instance.Session.Account != null)
                            {
                                errorData = PersistentDataHandler.Instance.WriteToApplicationStore();

                                if (PersistentDataHandler.Instance.SharedData.FirstName != PersistentDataHandler.Instance.Session.Account.FirstName
                                    || PersistentDataHandler.Instance.SharedData.LastName != PersistentDataHandler.Instance.Session.Account.LastName
                                    || PersistentDataHandler.Instance.SharedData.Language != PersistentDataHandler.Instance.Session.Account.Language
                                    || PersistentDataHandler.Instance.SharedData.Country != PersistentDataHandler.Instance.Session.Account.Country)
                                {
                                    PersistentDataHandler.Instance.SharedData.FirstName = PersistentDataHandler.Instance.Session.Account.FirstName;
                                    PersistentDataHandler.Instance.SharedData.LastName = PersistentDataHandler.Instance.Session.Account.LastName;
                                    PersistentDataHandler.Instance.SharedData.Language = PersistentDataHandler.Instance.Session.Account.Language;
                                    PersistentDataHandler.Instance.SharedData.Country = PersistentDataHandler.Instance.Session.Account.Country;
                                    errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                                    Logger.Log(this, "Finish : UseCase : ProfileDownload");
                                    if (null != ProfileInfoRetrievalCompleted)
                                    {
                                        if (!NeedsTosAcceptance)
                                        {
                                            ProfileInfoRetrievalCompleted(null);
                                        }
                                    }
                                }
                            }
                        }
                    };
                profileManager.RetrieveProfileInfoData();
            }
        }

        /// <summary>
        /// The registration variant copies the four profile fields into shared data unconditionally
        /// and raises ProfileInfoRetrievalCompleted whatever the terms state, in line with
        /// registration sending LogInCompleted regardless of terms.
        /// </summary>
        private void RetrieveProfileInfoForCreateAccount()
        {
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                ProfileManager profileManager = new ProfileManager();
                profileManager.RetrieveProfileInfoResponse += (error) =>
                {
                    ErrorData errorData = null;
                    if (null == error)
                    {
                        if (PersistentDataHandler.Instance.Session.Account != null)
                        {
                            errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                            PersistentDataHandler.Instance.SharedData.FirstName = PersistentDataHandler.Instance.Session.Account.FirstName;
                            PersistentDataHandler.Instance.SharedData.LastName = PersistentDataHandler.Instance.Session.Account.LastName;
                            PersistentDataHandler.Instance.SharedData.Language = PersistentDataHandler.Instance.Session.Account.Language;
                            PersistentDataHandler.Instance.SharedData.Country = PersistentDataHandler.Instance.Session.Account.Country;
                            errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                            if (null != ProfileInfoRetrievalCompleted)
                            {
                                ProfileInfoRetrievalCompleted(null);
                            }
                        }
                    }
                };

                profileManager.RetrieveProfileInfoData();
            }
        }

        /// <summary>
        /// Sends device details when the session is valid. The forceUpdate argument sends them
        /// unconditionally and is logged as reason "A". Otherwise UpdateDeviceInfoForSimData
        /// decides from the cached SIM hash, and a send is logged as "S". Without a session it only
        /// logs.
        /// </summary>
        private void UpdateDeviceDetails(bool forceUpdate = false)
        {
            if (PersistentDataHandler.Instance.Session.HasValidSession())
            {
                bool updateFlagTrueForAccountCreation = forceUpdate;
                DeviceInfoUpdate deviceInfoUpdateObj = new DeviceInfoUpdate();
                if (!forceUpdate)
                {
                    forceUpdate = deviceInfoUpdateObj.UpdateDeviceInfoForSimData(PersistentDataHandler.Instance.SharedData.SIMDataCache);
                    updateFlagTrueForAccountCreation = false;
                }
                if (forceUpdate)
                {
                    deviceInfoUpdateObj.DeviceInfoUpdated += (error) =>
                    {
                        if (null != DeviceInfoUpdateCompleted)
                        {
                            DeviceInfoUpdateCompleted(error);
                        }
                    };
                    // The current SIM hash is cached before the request is sent; a missing SIM
                    // caches an empty string.
                    PersistentDataHandler.Instance.SharedData.SIMDataCache = Instance.SimData != null ? Instance.SimData.GetSIMDataHash() : string.Empty;
                    ErrorData errorData = PersistentDataHandler.Instance.WriteToSharedStore();
                    deviceInfoUpdateObj.UpdateDeviceDetails();
                    Dictionary<string, string> nacEventMetaData = new Dictionary<string, string>();
                    // "A" is recorded when the caller forced the update and "S" when the SIM check
                    // chose it.
                    nacEventMetaData.Add("int_dupdr_reason", updateFlagTrueForAccountCreation ? "A" : "S");
                    NacLogger.Log("int_dupdr", nacEventMetaData);
                }
            }
            else
            {
                Utilities.Logger.Log(this, "UpdateDeviceDetails : InvalidOperationException Session does not exist.");
            }
        }

        /// <summary>
        /// Terms are pending if any one of the three acceptance flags is false.
        /// </summary>
        private bool IsTosUpdatePending(Account account)
        {
            return !(account.HasAcceptedPrivacyPolicy && account.HasAcceptedServiceSpecificTos && account.HasAcceptedTos);
        }

        private string GenerateValidator(string username, string password)
        {
            username = Punycode.ConvertPunycode(username, PunyCodeConverter.Encode);
            byte[] valBytes = null;
            byte[] accountPathBytes = Encoding.UTF8.GetBytes("/accounts/" + username + "/");
            byte[] passwordBytes = System.Text.Encoding.UTF8.GetBytes(password);
            byte[] hashInput = new byte[accountPathBytes.Length + passwordBytes.Length];
            accountPathBytes.CopyTo(hashInput, 0);
            passwordBytes.CopyTo(hashInput, accountPathBytes.Length);
            using (SHA1 sha = new SHA1Managed())
            {
                valBytes = sha.ComputeHash(hashInput);
            }
            return Convert.ToBase64String(valBytes);
        }

        /// <summary>
        /// With clearUserData true, the session account is dropped, the application store deleted
        /// and the keys refreshed. With false, the account is kept but its tokens are blanked, its
        /// expiry zeroed and the result saved. In both cases the timer is stopped, though it is not
        /// discarded. It returns any storage error.
        /// </summary>
        private ErrorData ClearSession(bool clearUserData = true)
        {
            ErrorData errorData = null;
            //In Account changed state, no need to delete user data as it has already been updated
            if (clearUserData)
            {
                PersistentDataHandler.Instance.Session.Account = null;
                using (IStorage store = StorageFactory.LocalStore())
                {
                    store.Delete(ClientConfig.ApplicationStoreName);
                }
                errorData = TokenStore.RefreshKeys(true);
            }
            else
            {
                if (PersistentDataHandler.Instance.Session != null)
                {
                    if (PersistentDataHandler.Instance.Session.Account != null)
                    {
                        PersistentDataHandler.Instance.Session.Account.Oauth10Token = PersistentDataHandler.Instance.Session.Account.Oauth20Token = PersistentDataHandler.Instance.Session.Account.TokenSecret = string.Empty;
                        PersistentDataHandler.Instance.Session.Account.TokenExpiry = new DateTime();
                        PersistentDataHandler.Instance.Session.Account.TimeToLive = 0;
                        errorData = PersistentDataHandler.Instance.WriteToApplicationStore();
                    }
                }
            }

            // The stop is queued on the dispatcher because the timer belongs to the UI thread. The
            // object is kept so StartTimerForTokenRefresh can reuse it.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_timerForTokenRefresh != null)
                {
                    if (_timerForTokenRefresh.IsEnabled)
                    {
                        _timerForTokenRefresh.Stop();
                    }
                }
            });
            return errorData;
        }

        /// <summary>
        /// Shared end of every successful sign-in. It signs out silently when switching accounts,
        /// stores the account, refreshes the keys, updates device details, records the account id,
        /// type and pending-terms state, starts the timer when no terms are pending, saves the
        /// shared data and downloads the profile. It returns the first storage error, or null.
        /// </summary>
        private ErrorData FinalizeAuthentication(Account account)
        {
            // A different account id, or an explicit use-another-account flow, triggers
            // SignOut(false). That sends the notification URLs and recreates storage without
            // raising SignOutCompleted, before the new account is stored.
            if (!string.IsNullOrEmpty(PersistentDataHandler.Instance.SharedData.AccountId))
            {
                if (!PersistentDataHandler.Instance.SharedData.AccountId.Equals(account.AccountId))
                {
                    SignOut(false);
                }
                else if (IsOnUseAnotherAccountFlow)
                {
                    SignOut(false);
                }
            }

            PersistentDataHandler.Instance.Session.Account = account;
            // Blank profile fields are filled from shared data before saving, so a server response
            // without a name keeps the remembered one.
            FinalizeAccountData();
            ErrorData errorData = null;
            using (IStorage store = StorageFactory.LocalStore())
            {
                // A non-OK write is turned into ErrorData and returned at once. The session then
                // holds the new account, but shared data is not updated.
                InternalErrorCode success = store.Write(ClientConfig.ApplicationStoreName, PersistentDataHandler.Instance.Session.Account.Serialise(), true);
                if (!(success == InternalErrorCode.E_OK))
                {
                    errorData = new ErrorData();
                    errorData.InitializeWith(success);
                    //No Session
                    return errorData;
                }
            }
            errorData = TokenStore.RefreshKeys(false);
            if (errorData != null)
            {
                if (errorData.IsIOError())
                {
                    return errorData;
                }
            }

            // Forces a device update unless the earlier name equals the current SignedInUserName.
            // For example, a switch from "a@x" to "b@x", or no earlier name at all, forces it.
            if (string.IsNullOrEmpty(_emailOrUsernameSignedInEarlier) || (!string.IsNullOrEmpty(_emailOrUsernameSignedInEarlier) && (_emailOrUsernameSignedInEarlier.CompareTo(PersistentDataHandler.Instance.SharedData.SignedInUserName) != 0)))
            {
                UpdateDeviceDetails(true);
            }
            else
            {
                UpdateDeviceDetails();
            }

            PersistentDataHandler.Instance.SharedData.AccountId = account.AccountId;
            PersistentDataHandler.Instance.SharedData.LastLoginTimeStamp = account.LastSignInTimestamp;
            PersistentDataHandler.Instance.SharedData.AccountType = account.AccountType;
            // The timer is started only when terms are already accepted; otherwise PendingTOS is
            // stored so that Initialize restores the pending state later.
            NeedsTosAcceptance = IsTosUpdatePending(account);
            if (NeedsTosAcceptance)
            {
                PersistentDataHandler.Instance.SharedData.PendingTOS = true;
            }
            else
            {
                PersistentDataHandler.Instance.SharedData.PendingTOS = false;
                StartTimerForTokenRefresh();
            }

            errorData = PersistentDataHandler.Instance.WriteToSharedStore();
            if (errorData != null)
            {
                if (errorData.IsIOError())
                {
                    return errorData;
                }
            }
            RetrieveProfileInfo();
            return null;
        }

        /// <summary>
        /// Copies first name, last name, language and country from shared data into the session
        /// account wherever the account's value is null or empty.
        /// </summary>
        private void FinalizeAccountData()
        {
            if (string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.FirstName))
            {
                PersistentDataHandler.Instance.Session.Account.FirstName = PersistentDataHandler.Instance.SharedData.FirstName;
            }
            if (string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.LastName))
            {
                PersistentDataHandler.Instance.Session.Account.LastName = PersistentDataHandler.Instance.SharedData.LastName;
            }
            if (string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Language))
            {
                PersistentDataHandler.Instance.Session.Account.Language = PersistentDataHandler.Instance.SharedData.Language;
            }
            if (string.IsNullOrEmpty(PersistentDataHandler.Instance.Session.Account.Country))
            {
                PersistentDataHandler.Instance.Session.Account.Country = PersistentDataHandler.Instance.SharedData.Country;
            }
        }

        /// <summary>
        /// Treats network failure, network unavailable, timeout and device clock out of sync as
        /// transient. The callers use it to keep the session instead of clearing it.
        /// </summary>
        internal bool IsErrorInNetwork(ErrorData errorData)
        {
            ErrorStatus errorStatus = errorData.ClientErrorCode();
            return (errorStatus == ErrorStatus.E_S_NETWORK_FAILURE || errorStatus == ErrorStatus.E_S_NETWORK_UNAVAILABLE
                    || errorStatus == ErrorStatus.E_TIMEOUT || errorStatus == ErrorStatus.E_DEVICE_TIME_OUTOFSYNC);
        }

        /// <summary>
        /// True when the expiry is 3900 seconds (65 minutes) away or less. For example, an expiry
        /// 3000 seconds away returns true, and one 4000 seconds away returns false. No server
        /// offset is applied here.
        /// </summary>
        private bool IsTokenToBeRefreshed()
        {
            return ((PersistentDataHandler.Instance.Session.Account.TokenExpiry - DateTime.UtcNow).TotalSeconds <= 3900);
        }

        #region NoA 2.0 Integration APIs
        /// <summary>
        /// With updateTokenType, the token type stored for the notification URLs is updated;
        /// otherwise the current URL is added to the store that SignOut later posts to.
        /// </summary>
        internal ErrorData UpdateSignoutNotificationUrlStore(bool updateTokenType = false)
        {
            if (updateTokenType)
            {
                return SignoutNotifyUrlStore.UpdateTokenTypeToStore();
            }
            else
            {
                return SignoutNotifyUrlStore.AddUrlToStore();
            }
        }

        internal string FetchSignoutNotificationUrlFromStore()
        {
            return SignoutNotifyUrlStore.FetchUrlFromStore();
        }

        /// <summary>
        /// With a silent handler, errorNotSignedIn is raised through it. Otherwise, an open UI gets
        /// notAuthorized through InvalidClientConfigurationDetectedEvent, and a closed UI gets
        /// errorNotSignedIn through LogInCompleted.
        /// </summary>
        internal void RaiseInvalidClientConfigurationEvent()
        {
            ErrorData errorData = null;
            if (null != SdkSilentSignInCompleted)
            {
                SdkSilentSignInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty));
            }
            else
            {
                if (IsSDKUiOpen)
                {
                    errorData = new ErrorData("notAuthorized", null, null); 
                    if (null != InvalidClientConfigurationDetectedEvent)
                    {
                        InvalidClientConfigurationDetectedEvent(errorData);
                    }
                }
                else
                {
                    if (null != LogInCompleted)
                    {
                        LogInCompleted(new ErrorData("errorNotSignedIn", string.Empty, string.Empty), null);
                    }
                }
            }
        }

        /// <summary>
        /// Sends LogInCompleted through FireSignInResponse for I/O errors in every case, and
        /// otherwise when the UI is closed or there is no error. An ordinary error while the UI is
        /// open is therefore not sent, which leaves the UI to show it.
        /// </summary>
        internal void SendLogInCompletedToClient(ErrorData errData, Account account)
        {
            //In case of IO errors - we need to send callbacks irrespective of the status of the sdk ui - because the ui may be closed due to IO errors
            if (errData != null && errData.IsIOError())
            {
                FireSignInResponse(errData, account);
            }
            else if(!IsSDKUiOpen || errData == null)
            {
                //In Use Case where the SDK Ui is open - we need to send callbacks 
                //1) If no error
                //2) If Client Configuration errors - actually you will not be allowed to sign in as an app software in case of Restricted key states
                FireSignInResponse(errData, account);
            }
        }

        #endregion NoA 2.0 Integration APIs
    }
}
