/*
 * Wraps a lazily created sign-in component (INoaInterface) and exposes its signed-in account as
 * the user id, territory, user name and OAuth token. Injecting NokiaAccountSettings stores only a
 * factory, and the component is built the first time `_noaInterface` is read. AssignHostFrame may
 * run before or after that creation, and either way the component ends up parented to the host
 * grid. Sign-out is serialised by a semaphore and waits on a confirmation dialog whose commands
 * complete a TaskCompletionSource. Token refresh repeats a non-interactive sign-in once the token
 * has expired.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Types.AnonAccount;
using Nokia.Noa.Sdk.Interface;
using Windows.UI.ApplicationSettings;
using Windows.UI.Xaml.Controls;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Strings;
using ICulture = Nokia.Music.Features.Platform.ICulture;
using IUserId = Nokia.Music.Features.Account.IUserId;
using OAuthToken = Nokia.Music.Features.Account.OAuthToken;

namespace Nokia.Entertainment.Music.Client.Models.Account
{
    /// <summary>
    /// An account proxy that wraps a client account 
    /// </summary>
    internal sealed class ClientAccountProxy : IClientAccountProxy, IAccountInfo, IUserId, ICulture
    {
        /// <summary>
        /// Lets only one sign-out confirmation run at a time; a second SignOutAsync waits here
        /// until the first dialog's command has completed its task.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        private IDeviceNetworkInformation _networkInformation;
        private Func<INoaInterface> _createNoaInterface;
        private INoaInterface _noaInterfaceInstance;
        private Grid _hostGrid;
        /// <summary>
        /// Written by whichever dialog command runs and read by SignOutAsync after the dialog
        /// completes, so it holds the outcome of the latest sign-out attempt.
        /// </summary>
        private bool _signedOut;

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings
        {
            // The lambda captures the settings object itself, so its key, secret, server name and
            // service id are read when the component is built, not at injection time.
            set
            {
                // The NoaServer setting must match a NoaServer member name exactly. Otherwise
                // Enum.Parse throws and injection fails.
                // The sign-in component is created when it is first used (signing in, reading the
                // signed-in user), so starting the app does not start the sign-in component.
                _createNoaInterface = () =>
                    new Nokia.Noa.Sdk.Interface.NoaManager(
                        value.ConsumerKey, 
                        value.ConsumerSecret,
                        (NoaServer)Enum.Parse(typeof(NoaServer), value.NoaServer),
                        value.NoaServiceId);
            }
            
        }

        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        [Inject]
        public IDeviceNetworkInformation NetworkInformation
        {
            private get { return _networkInformation; }
            // Enforces single assignment: null throws ArgumentNullException, and a second non-null
            // value throws InvalidOperationException.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (_networkInformation != null)
                {
                    throw new InvalidOperationException("NetworkInformation should be set once by injection");
                }
                _networkInformation = value;
            }
        }

        /// <summary>
        /// The sign-in component, created on first use (and shown in the host grid once known).
        /// </summary>
        private INoaInterface _noaInterface
        {
            get
            {
                // Creation runs only while no instance exists and the factory has been injected;
                // without injection this getter returns null, so every member that reads
                // `.Account` depends on injection having run first.
                if (_noaInterfaceInstance == null && _createNoaInterface != null)
                {
                    try
                    {
                        _noaInterfaceInstance = _createNoaInterface();
                    }
                    catch (Exception ex) when (!(ex is NoaException))
                    {
                        // A sign-in component that cannot start (034's NoaManager reads the phone
                        // application's theme resources, which this tablet process lacks) is a
                        // failed sign-in, as a NoaException is, not a crash; the next use tries
                        // again.
                        Logger.Error(this, "Sign-in component unavailable: {0}", ex.GetBaseException().Message);
                        // Wrapping the error lets SignInAsync's catch report it as false;
                        // SignOutAsync, Territory, Token and the other account members receive it
                        // as a NoaException.
                        throw new NoaException("Sign-in component unavailable", ex);
                    }

                    // Covers a grid assigned before the component existed; AssignHostFrame covers
                    // the opposite order.
                    if (_hostGrid != null)
                    {
                        _noaInterfaceInstance.ParentGrid = _hostGrid;
                    }
                }

                return _noaInterfaceInstance;
            }
        }

        public AnonUserRequestParameters GetAnonAccountParams()
        {
            // A missing device id becomes an empty string, and a missing serial falls back to the
            // id: DeviceId "abc" with SerialNumber null gives HardwareId "abc", and both null
            // gives two empty strings.
            string id = DeviceIdentifier.DeviceId ?? string.Empty;
            string hardwareId = DeviceIdentifier.SerialNumber ?? id;

            var requestParameters = new AnonUserRequestParameters
            {
                DeviceId = id,
                HardwareId = hardwareId
            };

            return requestParameters;
        }

        public async Task<bool> SignInAsync(bool isSilentSignIn)
        {
            try
            {
                // The flag is inverted before it is passed on, so a silent sign-in sends false;
                // the second argument is always false.
                NoaError result = await _noaInterface.SignIn(!isSilentSignIn, false);

                // An Ok result alone is not enough; an account must also be present afterwards.
                return result == NoaError.Ok && _noaInterface.Account != null;
            }
            catch (NoaException)
            {
                // Any NoaException, including one raised because the component could not be
                // created, becomes false; other exception types propagate to the caller.
                return false;
            }
            
        }

        /// <summary>
        /// The feature layer's form of the sign-in: signed in, or a failure.
        /// </summary>
        async Task<Nokia.Music.Features.Account.SignInStates.SignInResult> IClientAccountProxy.SignInAsync(bool silentSignIn)
        {
            // Maps true to SignedIn and false to Failure; no other SignInResult value is produced
            // here.
            return await SignInAsync(silentSignIn)
                ? Nokia.Music.Features.Account.SignInStates.SignInResult.SignedIn
                : Nokia.Music.Features.Account.SignInStates.SignInResult.Failure;
        }

        /// <summary>
        /// The sign-in component keeps the signed-in user itself; there is no separate cache here.
        /// </summary>
        Task<Nokia.Music.Features.Account.AccountInfo> IClientAccountProxy.FetchCachedAccountInfo()
        {
            // Always completes with null.
            return Task.FromResult<Nokia.Music.Features.Account.AccountInfo>(null);
        }

        public async Task<bool> SignOutAsync()
        {
            // Offline, the result is false and no dialog appears; online with no account, the
            // result is true because nobody is signed in.
            if (_networkInformation.IsNetworkAvailable)
            {
                if (_noaInterface.Account != null)
                {
                    try
                    {
                        await _semaphore.WaitAsync();

                        var taskCompletionSource = new TaskCompletionSource<bool>();

                        // The dialog task is not awaited; completion arrives only through the
                        // TaskCompletionSource that each command's callback sets.
                        MessageDialog.ShowAsync(
                            string.Format(
                                Translation.SettingsSignOutConfirmationMessageBody,
                                this.UserName),
                            string.Empty,
                            new MessageDialogCommand(
                                MessageDialogCommandType.SignOut,
                                () => taskCompletionSource.SetResult(GetSignedOutResult())),
                            new MessageDialogCommand(
                                MessageDialogCommandType.Cancel,
                                () => taskCompletionSource.SetResult(ShowSettingsPane())));

                        await taskCompletionSource.Task;
                    }
                    finally
                    {
                        _semaphore.Release();
                    }

                    // True only if the SignOut command ran and the component reported success;
                    // Cancel leaves it false.
                    return _signedOut;
                }

                return true;
            }

            return false;
        }

        private bool GetSignedOutResult()
        {
            // Stores the component's own result so SignOutAsync can return it after releasing the
            // semaphore.
            _signedOut = _noaInterface.SignOut();
            return _signedOut;
        }

        private bool ShowSettingsPane()
        {
            // Cancel counts as not signed out and reopens the settings pane, marshalled to the UI
            // thread through the dispatcher.
            _signedOut = false;
            Dispatcher.ToUi(SettingsPane.Show);
            return _signedOut;
        }

        public string Territory
        {
            // Null when signed out; otherwise blocks on the profile task through `.Result` to read
            // the country.
            get { return _noaInterface.Account == null ? null : _noaInterface.Account.ProfileInfo.Result.Country; }
        }

        public string Language
        {
            get
            {
                throw new NotImplementedException(
                    "Don't get language from here. Try account.");
            }
        }

        public event Action UserTerritoryChanged;

        public string UserName
        {
            get
            {
                // Empty string both when there is no account and when the account has no user
                // info.
                UserInformation userInfo = _noaInterface.Account != null ? _noaInterface.Account.UserInfo : null;

                return userInfo != null ? userInfo.SignedInUserName : string.Empty;
            }
        }

        public OAuthToken Token
        {
            // Without an account this returns a default OAuthToken; otherwise it copies the expiry
            // and bearer string from the account's token info.
            get { return _noaInterface.Account == null ? new OAuthToken() :
               
            new OAuthToken
            {
                Expiry = _noaInterface.Account.TokenInfo.Expiry,
                BearerToken = _noaInterface.Account.TokenInfo.Token
            }; }
        }

        public string Id
        {
            // Empty string while signed out.
            get { return _noaInterface.Account == null ? string.Empty : _noaInterface.Account.UserInfo.AccountId; }
        }
        
      

        public void AssignHostFrame(Grid rootGrid)
        {
            // Requires settings injection to have stored the factory; this method only records the
            // grid and never creates the component itself.
            if (_createNoaInterface == null) // needs injection
            {
                throw new InvalidOperationException("The NoA implementation should have been initiated during injection");
            }
            _hostGrid = rootGrid;
            // If the component already exists, it is reparented at once, because the getter only
            // applies the grid at creation.
            if (_noaInterfaceInstance != null)
            {
                _noaInterfaceInstance.ParentGrid = rootGrid;
            }
        }

        public async Task<TokenRefreshResult> CheckTokenRefresh()
        {
            // Three outcomes: Ignored with no account, NotNeeded while the token is still valid,
            // otherwise a re-sign-in.
            if (_noaInterface.Account == null)
            {
                return TokenRefreshResult.Ignored;
            }
            if (!Token.HasExpired)
            {
                return TokenRefreshResult.NotNeeded;
            }
            
            // Sends the same arguments as a silent SignInAsync (false, false), but unlike
            // SignInAsync it has no NoaException catch.
            var result = await _noaInterface.SignIn(false, false);
            return result == NoaError.Ok ? TokenRefreshResult.Succeeded : TokenRefreshResult.Failed;
        }

        public Task<bool> TryGetActiveNmuSubscription(IUserSubscriptions subscriptions, bool silentSignIn)
        {
            return Task.FromResult(true);
        }

        public Task<bool> TryActivateNmuIfApplicable(IUserSubscriptions subscriptions, bool silentSignIn)
        {
            return Task.FromResult(true);
        }

        public Task<bool> CanStartNmuActivationFlowIfNeeded()
        {
            return Task.FromResult(true);
        }
    }
}
