/*
 * Drives app start-up. StartAsync prepares device details, the cache directory and the
 * first-time-use model, then picks a sign-in route and returns the resulting state. An anonymous
 * login or a cached user file can skip sign-in; otherwise a silent sign-in is tried, and network
 * failures still let start-up continue. Reset clears _isInitialised and _errorState at every
 * start, and the sign-in paths set them again; IsAppInitialised and ErrorState read these values.
 * DoDelayedInitialisationAsync runs the registered delayed tasks and then, after a three second
 * pause, the post-initialisation tasks.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using Nokia.Music.Private.Types.FTU;
using Nokia.Music.Private.Types.PrivatePartials;

namespace GarvaTo.Features.Startup
{
    public class AppInitialisation : IAppInitialisation
    {
        private readonly IAccount _account;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IDispatcher _dispatcher;
        private readonly IFileOperations _fileOperations;
        private readonly IFtuModel _ftuModel;
        private readonly ISerialiser _serialiser;
        private readonly IUserConfig _userConfig;
        private readonly IAnalyticsEngine _analyticsEngine;

        private bool _showSignInPageForAnonUsers;
        private Func<Task>[] _delayedInitRegistrations;
        private ErrorState _errorState;
        private bool _isInitialised;
        private Func<Task>[] _postInitRegistrations;

        /// <param name="tokenRefreshFailureHandler">An Action which will be called if the AccessToken cannot be refreshed.</param>
        /// <param name="showSignInPageForAnonUsers"># If true then the app will show the sign in page if software ownership is anon</param>
        public AppInitialisation(IFtuModel ftuModel, IAccount account, ISerialiser serialiser, IFileOperations fileOperations, IUserConfig userConfig, IDeviceDetails deviceDetails, IApplicationSettings applicationSettings, IDispatcher dispatcher, IAnalyticsEngine analyticsEngine, Action tokenRefreshFailureHandler, bool showSignInPageForAnonUsers)
        {
            _ftuModel = ftuModel;
            _account = account;
            _serialiser = serialiser;
            _fileOperations = fileOperations;
            _userConfig = userConfig;
            _deviceDetails = deviceDetails;
            _applicationSettings = applicationSettings;
            _dispatcher = dispatcher;
            _analyticsEngine = analyticsEngine;
            _showSignInPageForAnonUsers = showSignInPageForAnonUsers;

            // This handler stays attached for the object's lifetime. Each failed token refresh is
            // logged as critical before the supplied action runs.
            _account.TokenRefreshFailed += (sender, args) =>
            {
                Logger.Critical(this, "Failed to refresh token.");
                tokenRefreshFailureHandler();
            };
        }

        public ErrorState ErrorState
        {
            get
            {                
                // This object's own error, set when the first-time-use model fails, takes priority
                // over the user config's error. None is returned only when both are None.
                if (_errorState != ErrorState.None)
                {
                    return _errorState;
                }

                if (_userConfig.ErrorState != ErrorState.None)
                {
                    return _userConfig.ErrorState;
                }

                return ErrorState.None;
            }
        }

        public async Task DoDelayedInitialisationAsync()
        {
            if (_delayedInitRegistrations != null)
            {
                // All delayed tasks finish before post-initialisation begins. Post-initialisation
                // runs even when no delayed tasks are registered.
                await RunTasks(_delayedInitRegistrations);
            }

            await DoPostInitialisationAsync();
        }

        public bool IsAppInitialised()
        {
            // Both conditions must hold. For example, after GoToSignIn _isInitialised is true, so
            // the result then depends only on the first-time-use model.
            return _isInitialised && _ftuModel.IsInitialised;
        }

        public void RegisterDelayedInitialisations(Func<Task>[] registrations)
        {
            // Replaces any array registered earlier instead of appending to it;
            // RegisterPostInitialisations behaves the same way.
            _delayedInitRegistrations = registrations;
        }

        public void RegisterPostInitialisations(Func<Task>[] registrations)
        {
            _postInitRegistrations = registrations;
        }

        public void Reset()
        {
            _isInitialised = false;
            _errorState = ErrorState.None;
        }

        public async Task<AppInitialisationState> StartAsync()
        {
            // Clears both flags, so a repeated start cannot report an earlier success or error.
            Reset();            

            await _deviceDetails.InitialiseAsync();
            await _fileOperations.CreateDirectoryIfDoesntExistAsync("cache/");

            var initialised = await _ftuModel.InitialiseAsync();
            if (!initialised)
            {
                Logger.Error(this, "Could not initialise FTUData");
                // Copies the model's error so that ErrorState reports it.
                _errorState = _ftuModel.ErrorState;
                return AppInitialisationState.Error;
            }

            LogAppStartEvent();

            if (_ftuModel.SignInExperience == SigninExperienceEnum.DownloadPath)
            {
                // NoStore is returned before any account work is done.
                return AppInitialisationState.NoStore;
            }

            if (_ftuModel.SignInExperience == SigninExperienceEnum.Username)
            {
                bool firstTimeAnonLoginSuccess = await CheckForAnonAccountStateAsync();

                // A successful anonymous or cached-user check finishes start-up without a network
                // sign-in, unless the sign-in page is configured for anonymous users. In that
                // case, or on failure, the code falls through to silent sign-in.
                if (firstTimeAnonLoginSuccess && !_showSignInPageForAnonUsers)
                {
                    return await ContinuePostSignInAsync();
                }
            }

            //Launch sign in page as no account details found, or for users with anon software, if user choses to show sign in page on anon
            Logger.Info(this, "Anonymous usage disabled - performing silent sign-in");
            return await AttemptSilentSignInAsync();
        }

        private async Task<AppInitialisationState> AttemptSilentSignInAsync()
        {
            var result = await _account.ToStateAsync(AccountStateRequirement.SilentSignIn);

            if (result.Status == AuthStatus.OK)
            {
                return await ContinuePostSignInAsync();
            }

            // Network failures are treated like success so that start-up can continue offline. The
            // result still depends on ErrorState.
            if (result.Status == AuthStatus.NoNetwork || result.Status == AuthStatus.LimitedNetwork)
            {
                Logger.Warning(this, "Silent sign-in failed due to network issue");
                return await ContinuePostSignInAsync();
            }

            _isInitialised = true; //initialisation done, even though user is not signed in
            return AppInitialisationState.GoToSignIn;
        }

        private async Task<bool> CheckForAnonAccountStateAsync()
        {
            // Only an explicit sign-out blocks the anonymous route and forces silent sign-in.
            if (_applicationSettings.HasSignedOut == true)
            {
                return false;
            }

            var doesUserDbExist = await UserDbExistsAsync();

            // A cached user file returns true at once, so no anonymous login is attempted.
            if (doesUserDbExist)
            {
                return true;
            }

            var anonLoginSuccess = await _account.EnsureAnonStateAsync();

            if (anonLoginSuccess)
            {
                Logger.Debug(this, "CheckForAnonAccountState: Anon login success");
                return true;
            }

            return false;
        }
        
        private Task<AppInitialisationState> ContinuePostSignInAsync()
        {
            // ErrorState combines this object's error with the user config's error. Any error
            // gives Error and leaves _isInitialised false.
            _isInitialised = ErrorState == ErrorState.None;
            return Task.FromResult(ErrorState == ErrorState.None ? AppInitialisationState.Success : AppInitialisationState.Error);
        }

        private async Task DoPostInitialisationAsync()
        {
            if (_postInitRegistrations != null)
            {
                // The three second pause happens only when post-initialisation tasks are
                // registered.
                await Task.Delay(3000);
                await RunTasks(_postInitRegistrations);
            }
        }

        private async Task RunTasks(Func<Task>[] tasksToRun)
        {
            var tasks = new Task[tasksToRun.Length];
            for (int i = 0; i < tasksToRun.Length; i++)
            {
                // Every function is invoked before anything is awaited, so all tasks run at the
                // same time. WhenAll waits for all of them and then surfaces any failure; an empty
                // array completes at once.
                tasks[i] = tasksToRun[i]();
            }
            await Task.WhenAll(tasks);
        }

        private async Task<bool> UserDbExistsAsync()
        {
            //Check for signed out users who have downloaded the free the app first (no guid) then bought it
            var anonUserExists = await _serialiser.ExistsAsync("AnonUser.dat", false);

            var userExists = anonUserExists;
            if (!userExists)
            {
                // The authenticated-user file is checked only when the anonymous-user file is
                // missing.
                userExists = await _serialiser.ExistsAsync("AuthenticatedUser.dat", false);
            }

            if(userExists)
            {
                Logger.Debug(this, "CheckForAnonAccountState: Cached user file present");
                return true;
            }

            return false;
        }

        private void LogAppStartEvent()
        {
            // Records an AppStart event at debug priority, with the store name, preload flag and
            // OS version from the device details.
            var appStartEvent = new UserEvent
            {
                Action = UserEventAction.AppStart,
                AppStoreName = _deviceDetails.AppStoreName,
                IsPreload = _deviceDetails.Preload,
                OSversion = _deviceDetails.OSVersion,
                Priority = EventPriority.Debug
            };
            _analyticsEngine.Process(appStartEvent);
        }
    }
}
