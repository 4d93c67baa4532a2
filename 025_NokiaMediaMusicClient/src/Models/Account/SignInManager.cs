/*
 * Runs sign-in for the account proxy and turns its results into application state, events and
 * cached files. SignInAsync attaches a one-shot handler to the proxy's SigningIn event.
 * OnSigningIn maps each ErrorStatus to a SignInResult and a SignedInState, and writes or purges
 * the serialised user caches. PerformSecureOperation and EnsureValidAuthenticatedSession move the
 * feature AccountInstance through ToStateAsync between BeginOperation and EndOperation, which
 * drive the progress indicator. Account updates then reach OnUserAccountUpdated and DoSignInDone,
 * which raise the sign-in events and log analytics. The members share state through _state,
 * _isSilentSignIn, _userCredentialsPrompted and _fallbackAccount, and every injected property must
 * be set before any sign-in method runs.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    using Microsoft.Phone.Info;
    using Microsoft.Phone.Reactive;
    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.AudioAgent.Core.Player;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.ApplicationProgress;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.Models.Device;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Media.MusicClient.Models.Environment.Xml;
    using Nokia.Media.MusicClient.Models.Panorama;
    using Nokia.Media.MusicClient.Models.Subscription;
    using Nokia.Music;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Account.SignInStates;
    using Nokia.Music.Features.Account.Subscriptions;
    using Nokia.Music.Features.Platform;
    using OAuthToken = Nokia.Music.Features.Account.OAuthToken;
    using Nokia.Music.Features.UserOperations;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Private.Types.AnonAccount;
    using Nokia.Noa.Sdk;
    using Nokia.Utilities;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Phone.Device;
    using Nokia.Utilities.Serialisation;
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Signs in the user anonymously and handles any change in the UI culture.
    /// </summary>
#pragma warning disable 1591 // For now do not document this type.
    public sealed class SignInManager : ISignInManager, Nokia.Music.Features.Account.IClientAccountProxy
    {
        /// <summary>
        /// Serialiser key for the AccountInfo written when a sign-in returns E_OK;
        /// FetchCachedAccountInfo reads it back into _fallbackAccount.
        /// </summary>
        private const string CachedUserInfoFilename = "cacheduser";
        /// <summary>
        /// Holds a UserId/OAuthToken dictionary that InitialiseBackgroundUserData writes for full
        /// accounts; OnSigningIn destroys it on every status other than E_OK.
        /// </summary>
        private const string UserDetailsCacheFile = "userdetails";
        /// <summary>
        /// Holds a one-entry Territory dictionary written by UpdateTerritoryBackgroundData for full
        /// and anonymous accounts.
        /// </summary>
        private const string UserTerritoryCacheFile = "userTerritoryForBAP";

        /// <summary>
        /// One instance is reused by the Token getter, which overwrites its BearerToken whenever
        /// the proxy has a non-empty OAuth2 token, so a caller holding the reference sees later
        /// values.
        /// </summary>
        private readonly OAuthToken _token = new OAuthToken();

        private IApplicationState _applicationState;
        /// <summary>
        /// Combined with the consumer secret from NokiaAccountSettings in
        /// HashForTokenAuthentication.
        /// </summary>
        private TokenAuthHasher _authHasher = new TokenAuthHasher();

        /// <summary>
        /// While set, Id and UserName come from this cached account and Token returns null;
        /// OnSigningIn clears it on E_OK and E_NOT_SIGNED_IN.
        /// </summary>
        private AccountInfo _fallbackAccount;
        private IFeatureInjection _features;

        /// <summary>
        /// Allows one re-request of device entitlements after a configuration change; a second
        /// change reports DeviceEntitlementsFailed. ClearHandlers and OnUserTerritoryChanged reset
        /// it.
        /// </summary>
        private bool _hasReRequestedDeviceEntitlement;
        /// <summary>
        /// Tells OnSigningIn whether E_NOT_SIGNED_IN may launch the sign-in UI or must become
        /// SsoFailure, and is passed to the NMU error message on failure.
        /// </summary>
        private bool _isSilentSignIn = true;
        /// <summary>
        /// Initial count of 1, so only one CheckTokenRefresh can run a silent sign-in at a time.
        /// </summary>
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        /// <summary>
        /// State last computed by OnSigningIn; it is passed to the PerformSecureOperation delegates
        /// and to DoSignInDone from OnUserAccountUpdated.
        /// </summary>
        private SignedInState _state;
        /// <summary>
        /// Set when the account reports a territory change and forwarded as the second argument of
        /// SigninStateChanged; ClearHandlers clears it when the next operation begins.
        /// </summary>
        private bool _territoryChangeForced;
        /// <summary>
        /// Set by PromptForSignIn; OnSigningIn uses it to choose Prompted or CredentialFailure, and
        /// SignInAsync uses it to ignore E_NOT_SIGNED_IN while the sign-in UI is shown.
        /// </summary>
        private bool _userCredentialsPrompted;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignInManager"/> class.
        /// </summary>
        /// <param name="nokiaAccountProxy">
        /// The Nokia account (NoA) proxy which provides access to account data and functionality.
        /// </param>
        /// <param name="playerEventsManager">
        /// The player events manager that allows subscribing to events related to user account changes.
        /// </param>
        public SignInManager(INokiaAccountProxy nokiaAccountProxy, IPlayerEventsManager playerEventsManager)
        {
            // Assigned first because the subscription two lines below goes through this property.
            this.NokiaAccountProxy = nokiaAccountProxy;

            // Each state change and each token expiry rewrites the userdetails cache, which
            // InitialiseBackgroundUserData does only for full accounts.
            this.SigninStateChanged += (state, forced) => this.InitialiseBackgroundUserData();
            this.NokiaAccountProxy.TokenExpired += (sender, args) => this.InitialiseBackgroundUserData();
            // Tokens refreshed outside this class arrive here, and OnExternalTokenRefresh passes
            // on only newer ones.
            playerEventsManager.OnAnonTokenRefresh.Subscribe(this.OnExternalTokenRefresh);
        }

        /// <summary>
        /// Raised once a logon attempt has completed.
        /// </summary>
        public event VoidDelegate SignInAttemptCompleted;

        /// <summary>
        /// Raised once the sign in <see cref="Nokia.Music.Features.Account.AccountState"/> has changed.
        /// </summary>
        public event PerformSecureOperationDelegate SigninStateChanged;

        /// <summary>
        /// Raised when the bearer token has changed i.e.
        /// the user has logged in with a new identity.
        /// </summary>
        public event UserChangedDelegate UserChanged;

        /// <summary>
        /// Raised when the territory has changed i.e.
        /// the user has logged in with a new identity.
        /// </summary>
        public event Action UserTerritoryChanged;

        /// <summary>
        /// The [Inject] properties are filled after construction, and most members use them without
        /// null checks, so injection must finish before any sign-in call.
        /// </summary>
        [Inject]
        public IChangeApplicationCulture ApplicationCulture
        {
            private get;
            set;
        }

        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher
        {
            private get;
            set;
        }

        [Inject]
        public IApplicationScopeProgressIndicator ApplicationScopeProgressIndicator
        {
            private get;
            set;
        }

        [Inject]
        public IMusicClientLogger ClientLogger
        {
            private get;
            set;
        }

        [Inject]
        public IApplicationSettings ApplicationSettings
        {
            private get;
            set;
        }

        [Inject]
        public IApplicationState ApplicationState
        {
            get
            {
                return this._applicationState;
            }
            set
            {
                // A null state is rejected, because the setter subscribes to its Activated event,
                // which re-initialises the proxy and ends the progress indicator.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._applicationState = value;
                this._applicationState.Activated += this.OnApplicationActivated;
            }
        }

        [Inject]
        public IDeviceEntitlements DeviceEntitlements
        {
            private get;
            set;
        }

        [Inject]
        public IDeviceIdentifiers DeviceIdentifiers { get; set; }

        [Inject]
        public IDeviceInfo DeviceInfo { get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection
        {
            get
            {
                return this._features;
            }
            set
            {
                // The value must be non-null and its AccountInstance must be the concrete Account
                // type, or the cast throws; both handlers feed territory and account changes back
                // into this class.
                this._features = value;
                ((Nokia.Music.Features.Account.Account)this._features.AccountInstance).UserTerritoryChanged += this.OnUserTerritoryChanged;
                this._features.AccountInstance.UserAccountUpdated += this.OnUserAccountUpdated;
            }
        }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics
        {
            private get;
            set;
        }

        [Inject]
        public INmuActivation NmuActivation
        {
            private get;
            set;
        }

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { get; set; }

        [Inject]
        public IPanoramaModel PanoModel { get; set; }

        [Inject]
        public ISerialiser Serialiser
        {
            private get;
            set;
        }

        [Inject]
        public IStoreSettings StoreSettings
        {
            private get;
            set;
        }

        [Inject]
        public ISubscriptionTemp Subscription
        {
            private get;
            set;
        }

        [Inject]
        public IUserEntitlements UserEntitlements
        {
            private get;
            set;
        }

        public float CreditEstimate { get; set; }

        /// <summary>
        /// Gets the current detail of the current user.
        /// </summary>
        public IAccount CurrentUser
        {
            get
            {
                // An account whose Id is empty counts as no user, so every CurrentUser check also
                // covers a half-initialised account.
                if (this.FeatureInjection != null
                    && !string.IsNullOrEmpty(this.FeatureInjection.AccountInstance.Id))
                {
                    return this.FeatureInjection.AccountInstance;
                }

                return null;
            }
        }

        public string CurrentUserSubscriptionType
        {
            get
            {
                // Later checks override earlier ones: an active subscription gives "NMPlus", and
                // activated NMU settings give "NMU" even when the subscription is also active.
                string type = "Basic";

                if (this.Subscription != null
                    && this.Subscription.Status == SubscriptionStatus.Active)
                {
                    type = "NMPlus";
                }

                if (this.NmuSettings != null
                    && this.NmuSettings.Activated)
                {
                    type = "NMU";
                }

                return type;
            }
        }

        public string Id
        {
            get
            {
                // A loaded cached account takes priority over the proxy until a sign-in result
                // clears it.
                if (this._fallbackAccount == null)
                {
                    return this.NokiaAccountProxy.Id.ToString();
                }

                return this._fallbackAccount.Id;
            }
        }

        public string Language
        {
            get
            {
                return this.ApplicationCulture.Language;
            }
        }

        public INmuSettings NmuSettings
        {
            get
            {
                return this.NmuActivation.NmuSettings;
            }
        }

        public string Territory
        {
            get
            {
                // The culture's territory is used only when the proxy returns null.
                return this.NokiaAccountProxy.Territory ?? this.ApplicationCulture.Territory;
            }
        }

        public OAuthToken Token
        {
            get
            {
                // Returns null while a cached fallback account is in use, even if the proxy holds
                // a token. When the proxy token is empty, the bearer token set earlier is kept.
                if (this._fallbackAccount != null)
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(this.NokiaAccountProxy.OAuth2Token))
                {
                    this._token.BearerToken = this.NokiaAccountProxy.OAuth2Token;
                }

                return this._token;
            }
        }

        public string UserName
        {
            get
            {
                if (this._fallbackAccount == null)
                {
                    return this.NokiaAccountProxy.UserName;
                }

                return this._fallbackAccount.UserName;
            }
        }

        /// <summary>
        /// State last passed to DoSignInDone, used to detect changes. ClearCachedUserData resets it
        /// to None, so the next non-None state counts as a change.
        /// </summary>
        private SignedInState LastSignedInState
        {
            get;
            set;
        }

        private INokiaAccountProxy NokiaAccountProxy
        {
            get;
            set;
        }

        /// <summary>
        /// Attempts to stop the secure operation.
        /// </summary>
        public void AbortSecureOperation()
        {
            // Only ends the progress indicator; any ToStateAsync already running continues.
            this.EndOperation();
        }

        /// <summary>
        /// Evaluates if the NMU activation needs to happen.
        /// </summary>
        /// <returns>
        /// Returns true if the NMU activation needs to happen and false if it has
        /// been completed already.
        /// </returns>
        public Task<bool> CanStartNmuActivationFlowIfNeeded()
        {
            // CurrentUser may be null here when no account with an Id exists.
            return this.NmuActivation.CheckNmuNeedsActivationOrHasExpired(this.CurrentUser);
        }

        /// <summary>
        /// Check the token status and refresh it if neccessary.
        /// </summary>
        /// <returns>Token refresh result.</returns>
        public async Task<TokenRefreshResult> CheckTokenRefresh()
        {
            // Stays NoRefreshRequired when the proxy already reports a signed-in user.
            TokenRefreshResult result = TokenRefreshResult.NoRefreshRequired;

            // Another refresh still holding the semaphore after the timeout: nothing is checked here.
            if (!await this._semaphore.WaitAsync(MusicClient.RequestTimeout))
            {
                return TokenRefreshResult.NotSet;
            }

            try
            {
                // Runs a silent sign-in only when the proxy is signed out, awaiting the SigningIn
                // status through SignInAsync.
                if (!this.NokiaAccountProxy.IsSignedIn)
                {
                    this._isSilentSignIn = true;
                    var signInResult = await this.SignInAsync(true);

                    if (signInResult == SignInResult.SignedIn)
                    {
                        // Writes the userdetails cache right away instead of waiting for a
                        // state-change event.
                        this.InitialiseBackgroundUserData();
                        result = TokenRefreshResult.RefreshSucceeded;
                    }
                    else
                    {
                        result = TokenRefreshResult.RefreshFailed;
                    }
                }
            }
            finally
            {
                // Released in finally so that an exception from SignInAsync does not leave later
                // callers waiting for the timeout.
                this._semaphore.Release();
            }

            return result;
        }

        public Task CheckTokenRefresh(bool isOnlinePlayback)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Allows the caller the ensure that a valid session is available.
        /// </summary>
        /// <param name="action">
        /// The action to perform if this method completes.
        /// Called in multiple scenarios including if the user refuses to authenticate.
        /// Therefore, the caller needs to check for valid authentication details.
        /// </param>
        /// <param name="actionFailure">
        /// The action to perform when this method fails.
        /// </param>
        /// <param name="activateNmuIfApplicableParam">
        /// Determines whether NMU should be activated if applicable.
        /// </param>
        public void EnsureValidAuthenticatedSession(
            System.Action action = null,
            System.Action actionFailure = null,
            bool activateNmuIfApplicableParam = false)
        {
            // Null arguments become no-op delegates so the background task can call them without
            // checks.
            System.Action nonNullAction = action ?? delegate { };
            System.Action nonNullActionFailure = actionFailure ?? delegate { };
            // Clears the per-operation flags and starts the progress indicator; EndOperation runs
            // after whichever callback fires.
            this.BeginOperation();
            this._isSilentSignIn = true;

            // Runs on the thread pool, and ConfigureAwait(false) means both callbacks may run off
            // the UI thread.
            Task.Run(async () =>
            {
                // The SilentSignIn requirement selects the callback: true runs action and false
                // runs actionFailure.
                if (await this.FeatureInjection.AccountInstance.ToStateAsync(AccountStateRequirement.SilentSignIn).ConfigureAwait(false))
                {
                    nonNullAction();
                }
                else
                {
                    nonNullActionFailure();
                }

                this.EndOperation();
            });
        }

        /// <summary>
        /// Fetches the cached user data if available.
        /// </summary>
        /// <returns>The cached user account details or null.</returns>
        public Task<AccountInfo> FetchCachedAccountInfo()
        {
            // The loaded value becomes _fallbackAccount, so Id, UserName and Token follow it until
            // OnSigningIn clears it.
            this._fallbackAccount = this.Serialiser.Deserialize<AccountInfo>(CachedUserInfoFilename);
            return Task.FromResult<AccountInfo>(this._fallbackAccount);
        }

        /// <summary>
        /// Gets the anonymous account params.
        /// </summary>
        /// <returns>The parameters to use for an anonymous account connection.</returns>
        public AnonUserRequestParameters GetAnonAccountParams()
        {
            // Stays empty when there is no IMSI; otherwise it is the Base64 of a SHA-1 digest of
            // the IMSI's UTF-8 bytes, so a 20-byte digest becomes a 28-character string and the
            // raw IMSI is not sent.
            string imsiHash = string.Empty;

            if (!string.IsNullOrEmpty(this.DeviceIdentifiers.Imsi))
            {
                byte[] rawImei = System.Text.Encoding.UTF8.GetBytes(this.DeviceIdentifiers.Imsi);
                SHA1Managed digest = new SHA1Managed();
                byte[] convertedRawImei = digest.ComputeHash(rawImei);
                imsiHash = Convert.ToBase64String(convertedRawImei);
            }

            var parameters = new AnonUserRequestParameters
            {
                DeviceId = this.DeviceIdentifiers.Imei,
                HardwareId = this.DeviceInfo.GetUniqueId(),
                ImsiHash = imsiHash,
                Mcc = this.DeviceIdentifiers.Mcc
            };

            object value;

            // UserOpaqueId is set only when the ANID2 extended property exists; a value that is
            // not a string becomes null through the as cast.
            if (UserExtendedProperties.TryGetValue("ANID2", out value))
            {
                parameters.UserOpaqueId = value as string;
            }

            return parameters;
        }

        public Task<string> GetUserIdAsync()
        {
            // Null when there is no current user.
            string userId = this.CurrentUser != null ? this.CurrentUser.Id : null;
            return Task.FromResult<string>(userId);
        }

        /// <summary>
        /// The service refused the user's token: it is marked expired, so it is refreshed before
        /// it is used again.
        /// </summary>
        public Task InvalidateUserTokenAsync()
        {
            // Acts only on an unexpired token. Setting its expiry one minute before the current
            // server time makes HasExpired true, so the token is refreshed before reuse.
            if (this.CurrentUser != null && this.CurrentUser.Token != null && !this.CurrentUser.Token.HasExpired)
            {
                Logger.Warning(this, "InvalidateUserTokenAsync: user token no longer valid - expiring now");
                this.CurrentUser.Token.Expiry = System.ServerTime.UtcNow.AddMinutes(-1);
            }

            return Task.FromResult(0);
        }

        public Task<string> GetUserTokenAsync()
        {
            // Null when there is no user or the user has no token.
            string token = this.CurrentUser != null && this.CurrentUser.Token != null ? this.CurrentUser.Token.BearerToken : null;
            return Task.FromResult<string>(token);
        }

        /// <summary>
        /// Generate the hash for token authentication.
        /// </summary>
        /// <param name="data">opaque ID</param>
        /// <returns>hash</returns>
        public string HashForTokenAuthentication(string data)
        {
            // The consumer secret from the account settings keys the hash of the given data.
            return this._authHasher.HashForTokenAuthentication(this.NokiaAccountSettings.ConsumerSecret, data);
        }

        /// <summary>
        /// Performs a secure operation that can be stopped by the caller.
        /// </summary>
        /// <param name="signInSuccessDelegate">A method to call if the user is signed in.</param>
        /// <param name="signInFailureDelegate">A method to call if the user is not signed in.</param>
        /// <param name="activateNmuIfApplicableParam">
        /// Determines whether NMU should be activated if applicable.
        /// </param>
        /// <param name="useSilentSignin">if set to <c>true</c> attempts to sign in the user without prompting.</param>
        /// <param name="raiseSuccessWithUnhandledNotificationsParam">
        /// if set to <c>true</c> raises INokiaAccountProxy success events for unhandled notifications.
        /// This is mainly required for performing device checks during cold start for users with unlimited activation.
        /// For other scenarios, usually set to <c>false</c>
        /// </param>
        /// <returns>Awaitable task.</returns>
        public async Task PerformSecureOperation(
                                            PerformSecureOperationDelegate signInSuccessDelegate = null,
                                            PerformSecureOperationDelegate signInFailureDelegate = null,
                                            bool activateNmuIfApplicableParam = false,
                                            bool useSilentSignin = false,
                                            bool raiseSuccessWithUnhandledNotificationsParam = true)
        {
            // reset state while performing user initiated sign in operation
            if (this._state == SignedInState.Prompted)
            {
                // _state is the value passed to the success and failure delegates, so an old
                // Prompted state would otherwise reach them for this operation.
                this._state = SignedInState.Silent;
            }

            // Stored before the NMU override below, so _isSilentSignIn keeps the caller's value
            // while the operation itself may prompt.
            this._isSilentSignIn = useSilentSignin;
            this.BeginOperation();

            if (activateNmuIfApplicableParam)
            {
                // When NMU activation is requested the value becomes !true, which is false, so the
                // operation may show the sign-in UI whatever the caller passed.
                useSilentSignin = !activateNmuIfApplicableParam;
            }

            DefaultUserOperation userOperation = this.CreateUserOperation(signInSuccessDelegate, signInFailureDelegate, useSilentSignin);

            // Completes when ToStateAsync finishes; the delegates run inside Task.Run from the
            // operation's callbacks.
            await this.ExecuteOperation(userOperation);
        }

        /// <summary>
        /// Attempts to sign in the current user.   
        /// </summary>
        /// <param name="silentSignIn">determines whether silent signin UI should be presented. 
        /// It is recommended to evalute the network connectivity before calling this method.
        /// </param>
        /// <returns>Awaitable <see cref="SignInResult"/> result.</returns>
        public Task<SignInResult> SignInAsync(bool silentSignIn = false)
        {
            // OnSigningIn reads this to choose between launching the sign-in UI and reporting
            // SsoFailure.
            this._isSilentSignIn = silentSignIn;
            // A prompt of an earlier sign-in no longer holds this one's statuses back.
            this._userCredentialsPrompted = false;

            // The completion source turns the SigningIn event into a task. TrySetResult lets the
            // first of deactivation or a status decide the result and ignores any later one.
            var wrapper = new TaskCompletionSource<SignInResult>();
            ErrorStatusDelegate handler = null;

            if (!this._isSilentSignIn)
            {
                ApplicationStateDelgate deactiveDelegate = null;

                // For an interactive sign-in, deactivating the application completes the task as
                // SignedOut, and this delegate removes itself.
                deactiveDelegate = () =>
                {
                    this.ApplicationState.Deactivated -= deactiveDelegate;
                    wrapper.TrySetResult(SignInResult.SignedOut);
                };

                this.ApplicationState.Deactivated += deactiveDelegate;
            }

            // OnSigningIn runs before the early return, so even an ignored E_NOT_SIGNED_IN still
            // updates _state and clears the caches.
            handler = error =>
                {
                    this.CheckIfSsoStateShouldBeLogged(error);
                    var result = this.OnSigningIn(error);

                    // PromptForSignIn sets the flag inside OnSigningIn, so the E_NOT_SIGNED_IN
                    // that opens the UI leaves the task waiting for the next status.
                    if (error == ErrorStatus.E_NOT_SIGNED_IN && this._userCredentialsPrompted)
                    {
                        // No point trying to sign-in again since the user
                        // has been asked to provide their credentials.
                        return;
                    }

                    Logger.Info(this, "SignInAsync: {0}", error);
                    // The handler removes itself after its first decisive status; it starts as
                    // null so the lambda can refer to its own variable.
                    this.NokiaAccountProxy.SigningIn -= handler;
                    wrapper.TrySetResult(result);
                };

            this.NokiaAccountProxy.SigningIn += handler;
            // The handler is attached before Initialise and SignIn so that a SigningIn raised
            // during those calls is not missed.
            this.NokiaAccountProxy.Initialise(false);
            this.NokiaAccountProxy.SignIn();
            return wrapper.Task;
        }

        private void CheckIfSsoStateShouldBeLogged(ErrorStatus error)
        {
            // Statuses listed here are treated as expected; any other one is logged without
            // awaiting the log call.
            switch (error)
            {
                case ErrorStatus.E_OK:
                case ErrorStatus.E_NOT_SIGNED_IN:
                case ErrorStatus.E_SIGNIN_CANCELLED:
                case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                case ErrorStatus.E_INVALID_REQUEST:
                case ErrorStatus.E_NOT_AUTHORIZED:
                case ErrorStatus.E_S_NETWORK_FAILURE:
                    return;
            }

            this.ClientLogger.LogInfoAsync(string.Format("Unexpected NoA sign-in state: {0}", error), ClientLogCategory.Ssince);
        }

        /// <summary>
        /// Sign out of the service.
        /// </summary>
        /// <returns>
        /// Awaitable task whose result blocks until signout operation is completed.
        /// </returns>
        public Task<bool> SignOutAsync()
        {
            return Task.FromResult<bool>(!this.NokiaAccountProxy.IsSignedIn);
        }

        public async Task<bool> TryActivateNmuIfApplicable(IUserSubscriptions subscriptions, bool isSilentSignIn)
        {
            // Stays true when unlimited downloads are not DrmFree or NMU is already activated.
            bool result = true;

            if (this.StoreSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.DrmFree)
            {
                // if the device information is available completed device checks
                if (subscriptions.Device != null && subscriptions.Device.IsDeviceRegistered)
                {
                    // Device entitlements are refreshed only for a device that is already
                    // registered.
                    await this.DeviceEntitlements.Refresh(false, subscriptions);
                }

                ////cover the case like if NmuActivation is invokes second time after HandleHardwareTokenChanged 
                if (!this.NmuSettings.Activated)
                {
                    if (!isSilentSignIn)
                    {
                        // The NMU flow runs only for interactive sign-in;
                        // RequestDeviceEntitlements and DoSignInDone are passed as its callbacks.
                        result = await this.NmuActivation.BeginNmuFlowIfApplicable(this.CurrentUser, subscriptions, this.RequestDeviceEntitlements, this.DoSignInDone);
                    }

                    if (this.CurrentUser != null)
                    {
                        // Uses the device id from subscriptions when a device is present,
                        // otherwise the IMEI from the device entitlements.
                        await subscriptions.FetchUserSubscriptions(this.CurrentUser.Id, subscriptions.Device != null ? subscriptions.Device.Id : this.DeviceEntitlements.Entitlements.Imei);

                        // If the fetch produced no subscriptions, the current user's own
                        // subscriptions are used instead.
                        if (subscriptions.Subscriptions == null || subscriptions.Subscriptions.Count == 0)
                        {
                            subscriptions = this.CurrentUser.UserSubscriptions;
                        }
                    }

                    Credit credit;

                    if (subscriptions != null)
                    {
                        credit = subscriptions.Credit;

                        if (credit != null)
                        {
                            // The credit balance is kept as a float estimate.
                            this.CreditEstimate = (float)credit.Balance;
                        }

                        this.NmuSettings.ParseSubscriptions(subscriptions);
                    }

                    // The result is false if the flow returned false or NMU is still not activated
                    // after parsing the subscriptions.
                    result &= this.NmuSettings.Activated;
                }
            }

            return result;
        }

        /// <summary>
        /// Tells the application to start doing something.
        /// </summary>
        private void BeginOperation()
        {
            // Clearing the flags first stops a prompt, forced territory or entitlement re-request
            // from an earlier operation from affecting this one.
            this.ClearHandlers();

            // Started only if not already running for this owner, so nested operations do not
            // start it twice.
            if (!this.ApplicationScopeProgressIndicator.IsInProgress(this))
            {
                this.ApplicationScopeProgressIndicator.Start(this);
            }
        }

        private void ClearCachedUserData()
        {
            // Removes the persisted subscription, skip and NMU data of the previous user and
            // resets LastSignedInState to None.
            this.Serialiser.Destroy("hqSettings");
            this.ApplicationSettings.Remove("hasNokiaMusicPlusSubscription");
            this.UserEntitlements.PurgeCachedPremiumSkipSettings();
            this.Subscription.RemoveSubscription();
            this.Serialiser.TryDestroy("NmuSettings.dat");
            this.LastSignedInState = SignedInState.None;
        }

        private void ClearHandlers()
        {
            this._hasReRequestedDeviceEntitlement = false;
            this._userCredentialsPrompted = false;
            this._territoryChangeForced = false;
        }

        private DefaultUserOperation CreateUserOperation(PerformSecureOperationDelegate signInSuccessDelegate, PerformSecureOperationDelegate signInFailureDelegate, bool useSilentSignin)
        {
            // Both callbacks end the progress indicator before invoking the delegate, passing the
            // current _state and false for the forced flag.
            var userOperation = new DefaultUserOperation(
                                       accountInfo => Task.Run(() =>
                                       {
                                           this.EndOperation();

                                           if (signInSuccessDelegate != null)
                                           {
                                               signInSuccessDelegate.Invoke(this._state, false);
                                           }
                                       }),
                                        () => Task.Run(() =>
                                        {
                                            this.EndOperation();

                                            if (signInFailureDelegate != null)
                                            {
                                                signInFailureDelegate.Invoke(this._state, false);
                                            }
                                        }),
                                        false,
                                        useSilentSignin);

            return userOperation;
        }

        private async Task DoSignInDone(SignedInState state)
        {
            // A state counts as changed when it differs from the last one passed here.
            bool stateChanged = state != this.LastSignedInState;

            if (this.LastSignedInState == SignedInState.Prompted && state == SignedInState.Silent)
            {
                // suppress repeated login event for the same use, triggered because the SDK automatically signs-in as soon as connectivity is available.
                stateChanged = false;
            }

            // Stored before any event is raised, so a handler that triggers another DoSignInDone
            // compares against this state.
            this.LastSignedInState = state;

            Action execute;
            Action majorityHasCompleted;

            // A cached account takes the success path even when the state itself is not a success.
            if (SignedInStateExtensions.IsSuccess(state) || (this.CurrentUser != null && this.CurrentUser.AccountState == AccountState.Cached))
            {
                // Refreshes the userdetails cache before handlers run.
                this.InitialiseBackgroundUserData();

                execute = () =>
                {
                    if (this.SigninStateChanged != null && stateChanged)
                    {
                        this.SigninStateChanged.Invoke(state, this._territoryChangeForced);
                    }

                    if (this.SignInAttemptCompleted != null)
                    {
                        this.SignInAttemptCompleted.Invoke();
                    }

                    this.MusicClientAnalytics.LogAccountLogin(this.CurrentUser, state, this.NmuSettings, this.Subscription);
                };

                // Subscription is updated before execute runs, so handlers and analytics see the
                // current status that CurrentUserSubscriptionType reads; otherwise execute runs at
                // once.
                if (this.CurrentUser != null && this.CurrentUser.UserSubscriptions != null)
                {
                    await this.Subscription.Update(
                        this.CurrentUser.Id,
                        this.CurrentUser.UserSubscriptions.Subscriptions,
                        true);
                    execute();
                }
                else
                {
                    execute();
                }
            }
            else
            {
                // On failure the state change is raised first, then the NMU error is dispatched to
                // the UI thread, because this method may run off it.
                if (this.SigninStateChanged != null && stateChanged)
                {
                    this.SigninStateChanged.Invoke(state, this._territoryChangeForced);
                }

                majorityHasCompleted = () =>
                {
                    this.NmuActivation.ShowNmuErrorMessageIfRequired(this.CurrentUser, this._isSilentSignIn, state);
                };

                this.ApplicationDispatcher.UiDispatch(majorityHasCompleted);

                if (this.SignInAttemptCompleted != null)
                {
                    this.SignInAttemptCompleted.Invoke();
                }

                this.MusicClientAnalytics.LogAccountLogin(this.CurrentUser, state, this.NmuSettings, this.Subscription);
            }
        }

        /// <summary>
        /// Tells the application it can stop doing something.
        /// </summary>
        private void EndOperation()
        {
            // Pairs with BeginOperation and is also called when the application is activated.
            this.ApplicationScopeProgressIndicator.End(this);
        }

        private async Task ExecuteOperation(IUserOperation op)
        {
            // ConfigureAwait(false) lets the continuation run on any thread.
            await this.FeatureInjection.AccountInstance.ToStateAsync(op).ConfigureAwait(false);
        }

        private void InitialiseBackgroundUserData()
        {
            // Only full accounts are written; in other states the existing userdetails file is
            // left untouched.
            if (this.FeatureInjection.AccountInstance.AccountState == AccountState.FullAccount)
            {
                Dictionary<string, string> serializeValue = new Dictionary<string, string>
                {
                    { "UserId", this.NokiaAccountProxy.Id.ToString() },
                    { "OAuthToken", this.NokiaAccountProxy.OAuth2Token }
                };

                this.Serialiser.Serialise(UserDetailsCacheFile, serializeValue);
            }
        }

        private void OnApplicationActivated(object sender, ApplicationStateActivateEventArgs e)
        {
            // Re-initialises the proxy with true, unlike the false passed in SignInAsync, and ends
            // any progress indicator still running.
            this.NokiaAccountProxy.Initialise(true);
            this.EndOperation();
        }

        private void OnDeviceConfigurationChangedCompleted(object sender, EventArgs x)
        {
            // Unsubscribes first, so each RequestDeviceEntitlements call handles only one
            // configuration change.
            this.DeviceEntitlements.DeviceConfigurationChanged -= this.OnDeviceConfigurationChangedCompleted;

            // The first change re-requests entitlements; the next one ends sign-in with
            // DeviceEntitlementsFailed.
            if (!this._hasReRequestedDeviceEntitlement)
            {
                this._hasReRequestedDeviceEntitlement = true;
                this.RequestDeviceEntitlements();
            }
            else
            {
                this.DoSignInDone(SignedInState.DeviceEntitlementsFailed);
            }
        }

        private void OnExternalTokenRefresh(OAuthToken oAuthToken)
        {
            // Only anonymous accounts accept the token, and only if it expires later than the
            // current one; an equal or older expiry is ignored.
            if (this.FeatureInjection != null && this.CurrentUser != null && this.CurrentUser.AccountState == AccountState.Anonymous && this.CurrentUser.Token.Expiry < oAuthToken.Expiry)
            {
                Logger.Info(this, "OnExternalTokenRefresh: new token received from background");
                this.FeatureInjection.AccountInstance.ExternalTokenRefresh(oAuthToken);
            }
        }

        private SignInResult OnSigningIn(ErrorStatus status)
        {
            // Only E_OK yields SignedIn and only the network statuses yield SignedOut; every other
            // status returns Failure.
            var result = SignInResult.Failure;
            // Baseline state kept for statuses that have no case below.
            this._state = this._userCredentialsPrompted ? SignedInState.CredentialFailure : SignedInState.Silent;

            if (status != ErrorStatus.E_OK)
            {
                // Any status other than E_OK discards the userdetails cache.
                this.Serialiser.Destroy(UserDetailsCacheFile);
            }

            switch (status)
            {
                case ErrorStatus.E_OK:
                    {
                        result = SignInResult.SignedIn;
                        // Prompted when the user had to enter credentials, otherwise Silent.
                        this._state = this._userCredentialsPrompted ? SignedInState.Prompted : SignedInState.Silent;

                        // The fallback is dropped and a fresh AccountInfo is cached so a later
                        // FetchCachedAccountInfo returns this user.
                        this._fallbackAccount = null;
                        this.Serialiser.Serialise(
                            CachedUserInfoFilename,
                            new AccountInfo
                            {
                                Id = this.NokiaAccountProxy.Id.ToString(),
                                UserName = this.NokiaAccountProxy.UserName,
                                Territory = this.NokiaAccountProxy.Territory
                            });

                        break;
                    }

                case ErrorStatus.E_NOT_SIGNED_IN:
                    {
                        // Removes all cached user data, including the cached account, before
                        // deciding whether to prompt.
                        this.ClearCachedUserData();
                        this.Serialiser.TryDestroy(CachedUserInfoFilename);
                        this._fallbackAccount = null;

                        if (!this._isSilentSignIn)
                        {
                            // PromptForSignIn sets _userCredentialsPrompted, so SignInAsync waits
                            // for the status that follows the UI.
                            this.PromptForSignIn();
                        }
                        else
                        {
                            this._state = SignedInState.SsoFailure;
                        }

                        break;
                    }

                case ErrorStatus.E_INVALID_CREDENTIALS:
                    {
                        // Also clears cached user data, but keeps the cacheduser file that
                        // E_NOT_SIGNED_IN removes.
                        this.ClearCachedUserData();
                        this._state = SignedInState.CredentialFailure;
                        Logger.Warning(
                            this,
                            "State was unexpectedly set to SignedInState.CredentialFailure because NoA returned 401 - this is unexpected and returned only when consumer key and secrete are invalid from the NoA Server backend");
                        break;
                    }

                case ErrorStatus.E_SIGNIN_CANCELLED:
                    {
                        this._state = SignedInState.Cancelled;
                        break;
                    }

                // Network and device-configuration statuses give SignedOut and SsoFailure, and
                // cached user data is kept apart from the userdetails file.
                case ErrorStatus.E_S_NETWORK_UNAVAILABLE:
                case ErrorStatus.E_INVALID_DEVICE_CONFIGURATION:
                case ErrorStatus.E_S_NETWORK_FAILURE:
                    result = SignInResult.SignedOut;
                    this._state = SignedInState.SsoFailure;
                    break;

                // Not authorised and an SSL handshake failure both give Cancelled with a Failure
                // result.
                case ErrorStatus.E_NOT_AUTHORIZED:
                    {
                        this._state = SignedInState.Cancelled;
                        break;
                    }

                case ErrorStatus.E_S_SSL_HANDSHAKE_FAILED:
                    {
                        this._state = SignedInState.Cancelled;
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// An async void event handler, so the account's raiser cannot observe its exceptions. It
        /// clears the caches and reports the sign-in first, then updates credit, NMU, home view and
        /// territory, and raises UserChanged last.
        /// </summary>
        private async void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            this.ClearCachedUserData();
            await this.DoSignInDone(this._state);

            // The estimate falls back to 0 when the account has no subscriptions or credit.
            if (this._features.AccountInstance.UserSubscriptions != null && this._features.AccountInstance.UserSubscriptions.Credit != null)
            {
                this.CreditEstimate = (float)this._features.AccountInstance.UserSubscriptions.Credit.Balance;
            }
            else
            {
                this.CreditEstimate = 0.0f;
            }

            this.NmuSettings.Reset();
            this.PanoModel.FetchHomeViewAsync();
            this.UpdateTerritoryBackgroundData();

            if (this.UserChanged != null)
            {
                this.UserChanged();
            }
        }

        private void OnUserTerritoryChanged()
        {
            // The flag reaches SigninStateChanged handlers, and entitlements may be re-requested
            // once more for the new territory.
            this._territoryChangeForced = true;
            this._hasReRequestedDeviceEntitlement = false;

            // CurrentUser must exist here, meaning an account with a non-empty Id, or this line
            // throws.
            this.ApplicationCulture.ChangeTerritory(this.CurrentUser.Territory);

            this.UpdateTerritoryBackgroundData();
        }

        private void PromptForSignIn()
        {
            // Set before the UI opens so the statuses that follow are read as prompted.
            this._userCredentialsPrompted = true;
            this.NokiaAccountProxy.LaunchSignInUi();
        }

        private async Task RequestDeviceEntitlements()
        {
            // Subscribed before the refresh so a configuration change raised during it is handled;
            // the handler removes itself.
            this.DeviceEntitlements.DeviceConfigurationChanged += this.OnDeviceConfigurationChangedCompleted;
            await this.DeviceEntitlements.Refresh(true, null);
        }

        private void UpdateTerritoryBackgroundData()
        {
            // Written for full and anonymous accounts; other states leave the existing territory
            // file as it is.
            if (this.FeatureInjection.AccountInstance.AccountState == AccountState.FullAccount
                || this.FeatureInjection.AccountInstance.AccountState == AccountState.Anonymous)
            {
                Dictionary<string, string> serializeValue = new Dictionary<string, string>
                {
                    { "Territory", this.FeatureInjection.AccountInstance.Territory }
                };

                this.Serialiser.Serialise(UserTerritoryCacheFile, serializeValue);
            }
        }
    }
#pragma warning restore 1591
}
