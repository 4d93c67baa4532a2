/*
 * Drives app startup: StartAsync initialises device details and then FTU data, then picks a result
 * from the sign-in experience. That result is no store, a cached or anonymous account, or a silent
 * sign-in whose network failures still continue. ContinuePostSignInAsync maps the combined
 * ErrorState to Ok or Error and sets IsAppInitialised. A deeplink navigation action can be
 * registered and is dispatched to the UI on the next DoDeeplinkNavigationAction call. Delayed
 * initialisation work, registered as task factories, is started together and awaited by
 * DoDelayedInitialisationAsync.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.FTU;

namespace Nokia.Music.Features.Startup
{
    public class AppInitialisation : IAppInitialisation
    {
        private IFtuModel _ftuModel;
        private IAccount _account;
        private ISerialiser _serialiser;
        private IUserConfig _userConfig;
        private Func<Task>[] _delayedInitRegistrations;
        private IDeviceDetails _deviceDetails;
        /// <summary>
        /// Error recorded by this instance during StartAsync; it takes precedence over the user
        /// config error in ErrorState.
        /// </summary>
        private ErrorState _errorState;
        private IApplicationSettings _applicationSettings;
        private Action _navigationAction;
        private bool _deeplinkRegistered;
        private IDispatcher _dispatcher;

        // Constructors
        public AppInitialisation(IFtuModel ftuModel, IAccount account, ISerialiser serialiser, IUserConfig userConfig, IDeviceDetails deviceDetails, IApplicationSettings applicationSettings, IDispatcher dispatcher)
        {
            this._ftuModel = ftuModel;
            this._account = account;
            this._serialiser = serialiser;
            this._userConfig = userConfig;
            this._deviceDetails = deviceDetails;
            this._applicationSettings = applicationSettings;
            this._dispatcher = dispatcher;
        }

        // Properties
        public ErrorState ErrorState
        {
            get
            {
                // This instance's own error wins: if both it and the user config hold a non-None
                // value, the user config one is hidden until this one is reset.
                if (this._errorState != ErrorState.None)
                {
                    return this._errorState;
                }
                if (this._userConfig.ErrorState != ErrorState.None)
                {
                    return this._userConfig.ErrorState;
                }
                return ErrorState.None;
            }
        }

        public bool IsAppInitialised { get; private set; }

        // Methods
        public void RegisterDeeplinkNavigation(Action navigationAction)
        {
            this._deeplinkRegistered = true;
            this._navigationAction = navigationAction;
        }

        public bool DoDeeplinkNavigationAction()
        {
            // The flag is cleared before dispatching, so each registration runs its action at most
            // once; later calls return false until RegisterDeeplinkNavigation is called again.
            if (this._deeplinkRegistered)
            {
                this._deeplinkRegistered = false;
                this._dispatcher.ToUi(this._navigationAction);

                return true;
            }
            return false;
        }

        public async Task<AppInitialisationState> StartAsync()
        {
            AuthResult authResult;

            // Reset so that an error from an earlier failed run does not carry into this one.
            this._errorState = ErrorState.None;

            // Device details must be ready before FTU data loads.
            await this._deviceDetails.InitialiseAsync();
            bool initialisedFtuData = await this._ftuModel.InitialiseAsync();
            if (!initialisedFtuData)
            {
                Logger.Error(this, "Could not initialise FTUData");
                // Copies the FTU model's error so that ErrorState reports why startup failed.
                this._errorState = this._ftuModel.ErrorState;
                return AppInitialisationState.Error;
            }

            if (this._ftuModel.SignInExperience == SigninExperienceEnum.none)
            {
                return AppInitialisationState.NoStore;
            }

            // Check for either cached user info or a last valid Anon account - that allows offline usage,
            // since we need to silently log the user in every time otherwise
            else if (this._ftuModel.SignInExperience == SigninExperienceEnum.anonymous && await this.CheckForAnonAccountState())
            {
                return await this.ContinuePostSignInAsync();
            }

            // Silent sign-in, blocking until there's a result.
            Logger.Info(this, "Anonymous usage disabled - performing silent sign-in");
            authResult = await this._account.ToStateAsync(AccountStateRequirement.SilentSignIn);

            // A successful silent sign-in goes straight to the post sign-in check.
            if (authResult.Status == AuthStatus.Ok)
            {
                return await this.ContinuePostSignInAsync();
            }

            // No network or limited network still continues, so the app can start offline; the
            // outcome then depends only on ErrorState.
            if (authResult.Status == AuthStatus.NoNetwork || authResult.Status == AuthStatus.LimitedNetwork)
            {
                Logger.Warning(this, "Silent sign-in failed due to network issue");
                return await this.ContinuePostSignInAsync();
            }

            // Any other auth status sends the user to sign-in, with IsAppInitialised set true
            // without the ErrorState check.
            this.IsAppInitialised = true;
            return AppInitialisationState.GoToSignIn;
        }

        private Task<AppInitialisationState> ContinuePostSignInAsync()
        {
            // Runs synchronously and wraps its result with Task.FromResult; any non-None
            // ErrorState, from this instance or the user config, gives Error and leaves
            // IsAppInitialised false.
            this.IsAppInitialised = (this.ErrorState == ErrorState.None);
            return Task.FromResult<AppInitialisationState>((this.ErrorState == ErrorState.None) ? AppInitialisationState.Ok : AppInitialisationState.Error);
        }

        public async Task DoDelayedInitialisationAsync()
        {
            if (this._delayedInitRegistrations != null)
            {
                // Every factory is invoked before awaiting, so the tasks run concurrently, and
                // WhenAll faults if any of them faults.
                var initTasks = new Task[this._delayedInitRegistrations.Length];

                for (int i = 0; i < this._delayedInitRegistrations.Length; i++)
                {
                    initTasks[i] = this._delayedInitRegistrations[i]();
                }

                await Task.WhenAll(initTasks);
            }
        }

        public void RegisterDelayedInitialisations(Func<Task>[] registrations)
        {
            // Replaces any earlier registration; a null array makes delayed initialisation do
            // nothing.
            this._delayedInitRegistrations = registrations;
        }

        private async Task<bool> CheckForAnonAccountState()
        {
            // True once the user has explicitly signed out, in which case no cache or anonymous
            // path is tried and false is returned.
            bool hasSignedOut = this._applicationSettings.Value<bool>("HasSignedOut");

            // If the user hasn't gone through the process of a standard sign-in or sign-out, we want to try anon login.
            if (!hasSignedOut)
            {
                // If we have any valid cache, don't bother with the network calls.
                // If not, and we can do an anon login, we're also fine.
                if (await this._serialiser.ExistsAsync("AnonUser.dat", false) || await this._serialiser.ExistsAsync("AuthenticatedUser.dat", false))
                {
                    Logger.Debug(this, "CheckForAnonAccountState: Cached user file present");
                    return true;
                }
                else if (await this._account.EnsureAnonStateAsync())
                {
                    Logger.Debug(this, "CheckForAnonAccountState: Anon login success");
                    return true;
                }
            }

            return false;
        }
    }
}
