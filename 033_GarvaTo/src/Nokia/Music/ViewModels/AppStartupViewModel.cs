/*
 * Runs the app's startup screen: it either holds the user on the terms and privacy page or runs
 * app initialisation, then moves on according to the state that initialisation reports. The
 * ShowTermsAndConditions flag is the shared switch. InitAsync reads it to choose a path, and the
 * page name follows it. Accepting the terms clears it and starts initialisation. Each
 * initialisation outcome leads to navigation, a no-store flag or an error display, and the retry
 * command clears the error and runs the same sequence again.
 */
using System;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Commands;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Startup;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.FTU;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Strings;
using Nokia.Music.Types;
using Nokia.Music.ViewModels.FTU;
using Logger = Nokia.Music.Features.Utilities.Logging.Logger;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// View model for the startup and terms screen. It inherits from FtuBaseViewModel the
    /// first-time-use flow helpers it calls: GetNextViewModelInFTUFlow,
    /// GetNextViewModelWhenSignInRequired and ShowViewModel.
    /// </summary>
    public class AppStartupViewModel : FtuBaseViewModel
    {
        private readonly ITermsPrivacyModel _termsPrivacyModel;
        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly IAccount _account;
        private readonly ISerialiser _serialiser;
        private readonly IAppInitialisation _appInitialisation;

        /// <summary>
        /// Set to true in the constructor, so the view assumes a store exists until initialisation
        /// reports NoStore.
        /// </summary>
        private bool _storeAvailable;
        private bool _showTermsAndConditions;
        private bool _isErrorState;

        public AppStartupViewModel(
            IAppInitialisation appInit,
            IAccount account,
            ITermsPrivacyModel termsPrivacyModel,
            IMvxWebBrowserTask webBrowser,
            Features.Utilities.IFtuModel ftuModel,
            IApplicationSettings settings,
            ISerialiser serialiser)
            : base(ftuModel, settings, account)
        {
            _account = account;
            _termsPrivacyModel = termsPrivacyModel;
            _webBrowser = webBrowser;
            _serialiser = serialiser;
            _storeAvailable = true;
            _appInitialisation = appInit;
        }

        /// <summary>
        /// Follows the terms flag: true gives NavigationPage.ShowTermsAndConditions and false gives
        /// NavigationPage.Startup, so accepting the terms changes the page reported here.
        /// </summary>
        public override NavigationPage NavigationPageName
        {
            get
            {
                return ShowTermsAndConditions 
                    ? NavigationPage.ShowTermsAndConditions
                    : NavigationPage.Startup;
            }
        }

        /// <summary>
        /// Resuming does no work here; startup work is driven only by InitAsync, the accept command
        /// and the retry command.
        /// </summary>
        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// ShowTermsAndConditions must be set before this is called. When it is true, only the
        /// first-time-use analytics event is recorded, and initialisation waits until
        /// AcceptTermsCommand runs it.
        /// </summary>
        public async Task InitAsync()
        {
            // If the user has accepted the terms, do our normal startup.
            if (ShowTermsAndConditions)
            {
                AppStartAnalyticsCollector.FTUInvoked();
            }
            else
            {
                await DoAppInitialisation();
            }
        }

        /// <summary>
        /// This initialisation sequence happens after the user has either accepted the terms and privacy or they were already accepted.
        /// </summary>
        private async Task DoAppInitialisation()
        {
            Logger.Debug(this, "Starting app initialisation");
            // Every later step branches on the state returned here; delayed initialisation runs
            // only for Ok and GoToSignIn.
            var state = await _appInitialisation.StartAsync();

            switch (state)
            {
                case AppInitialisationState.Ok:
                    Logger.Debug(this, "App initialisation OK");
                    // The initialisation has gone well.
                    Continue();

                    // Continue with the delayed initialisation now that we're behind the FTU.
                    await _appInitialisation.DoDelayedInitialisationAsync().ConfigureAwait(false);

                    break;
                // Unlike the Ok case, the sign-in target is awaited and shown before the delayed
                // initialisation starts.
                case AppInitialisationState.GoToSignIn:
                    Logger.Debug(this, "App initialisation GoToSignIn");
                    this.ShowViewModel(await GetNextViewModelWhenSignInRequired());

                    // When we have navigated to FTU, kick off the rest of
                    // the initialisation that holds back FTU-ing.
                    await _appInitialisation.DoDelayedInitialisationAsync().ConfigureAwait(false);

                    break;
                case AppInitialisationState.NoStore:
                    Logger.Debug(this, "App initialisation NoStore");
                    // No navigation and no delayed initialisation happen here; the view reacts
                    // only to the StoreAvailable change notification.
                    StoreAvailable = false;
                    break;
                case AppInitialisationState.Error:
                    Logger.Debug(this, "App initialisation Error:{0}", _appInitialisation.ErrorState);
                    // No error code is available at this point, so the Unexpected branch of
                    // ShowErrorState records a null source tag.
                    ShowErrorState(_appInitialisation.ErrorState, null);
                    break;
                // Any other state leaves the screen as it is.
                default:
                    break;
            }
        }

        public bool ShowTermsAndConditions
        {
            get
            {
                return _showTermsAndConditions;
            }

            set
            {
                // The equality check means assigning the current value raises no change
                // notification.
                if (_showTermsAndConditions != value)
                {
                    SetProperty(ref _showTermsAndConditions, value, "ShowTermsAndConditions");
                }
            }
        }

        public bool StoreAvailable
        {
            get
            {
                return _storeAvailable;
            }

            private set
            {
                if (_storeAvailable != value)
                {
                    SetProperty(ref _storeAvailable, value, "StoreAvailable");
                }
            }
        }

        /// <summary>
        /// A new command is built on every read. Each command only opens a fixed page through the
        /// web browser task.
        /// </summary>
        public IMusicCommand MusicPrivacyPolicyNavigateCommand
        {
            get
            {
                return BuildWebLinkCommand("http://www.company.example/privacy-music");
            }
        }

        public IMusicCommand PrivacyPolicyNavigateCommand
        {
            get
            {
                return BuildWebLinkCommand("http://www.company.example/mmo-privacypolicy");
            }
        }

        public IMusicCommand ServiceTermsNavigateCommand
        {
            get
            {
                return BuildWebLinkCommand("http://www.company.example/mmo-serviceterms");
            }
        }

        public IAsyncMusicCommand AcceptTermsCommand
        {
            // A fresh AsyncCommand is returned on every read, wrapping AcceptTermsCommandAsync.
            get { return new AsyncCommand(AcceptTermsCommandAsync); }
        }

        private IMusicCommand BuildWebLinkCommand(string url)
        {
            // The url is captured by the lambda, so each command always opens the address it was
            // built with.
            return new Command(() =>
            {
                _webBrowser.ShowWebPage(url);
            });
        }

        private async Task AcceptTermsCommandAsync()
        {
            // The analytics control is registered before any state changes, so it is recorded even
            // if initialisation later fails.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.UserRegisteredStartListeningButton);

            // Accepting the terms also switches on usage data and location for the user.
            _termsPrivacyModel.AllowUsageData = true;
            _termsPrivacyModel.UseMyLocation = true;

            Logger.Info(this, "AcceptTermsCommandAsync");

            // Acceptance is stored before initialisation starts. If initialisation then fails, the
            // terms are still marked accepted and retry goes straight to DoAppInitialisation.
            _termsPrivacyModel.MarkTermsAccepted();

            // Clearing the flag switches NavigationPageName to Startup before the initialisation
            // outcome is known.
            ShowTermsAndConditions = false;

            // Kick off the initialisation now.
            await DoAppInitialisation();
        }

        public bool IsErrorState
        {
            get
            {
                return _isErrorState;
            }

            private set
            {
                if (_isErrorState != value)
                {
                    SetProperty(ref _isErrorState, value, "IsErrorState");
                }
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification of their own; ShowErrorState
        /// publishes them through RaiseAllPropertiesChanged.
        /// </summary>
        public string ErrorText { get; private set; }

        public string ErrorTitle { get; private set; }

        /// <summary>
        /// The deeplink action is tried first. When it returns true, navigation has already
        /// happened and the normal first-time-use step is skipped.
        /// </summary>
        private async void Continue()
        {
            // If there was a deeplink to go, then the FTU has already navigated to another view model.
            if (_appInitialisation.DoDeeplinkNavigationAction())
            {
                return;
            }

            // The base class decides the next view model and its parameters; they are passed on
            // unchanged.
            var viewModelRequest = await GetNextViewModelInFTUFlow();

            ShowViewModel(viewModelRequest.ViewModelType, viewModelRequest.ParameterValues);
        }

        /// <summary>
        /// IsErrorState is set before the switch. Each known state sets a shared heading and a
        /// message, then records an analytics sub-page and end point. ServiceIssue and Unexpected
        /// show the same text but are logged as different sub-pages. An unknown state resets
        /// IsErrorState to false and leaves the previous title and text in place.
        /// </summary>
        private void ShowErrorState(Nokia.Music.Features.Player.ErrorState state, string errorCode)
        {
            IsErrorState = true;

            switch (state)
            {
                case ErrorState.NotConnected:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorInternetNotWorking;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.NoNetwork);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;

                case ErrorState.LimitedConnectivity:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorInternetLimitedConnection;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.MeteredNetwork);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;

                case ErrorState.SslError:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    // An SSL failure is presented to the user as a date and time problem, and it
                    // is logged as DateTimeOutOfDate.
                    ErrorText = Translation.C_FTUErrorDateTime;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.DateTimeOutOfDate);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;

                case ErrorState.ServiceIssue:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorTechnicalIssues;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.KillSwitch);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;

                case ErrorState.Unexpected:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorTechnicalIssues;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.TechnicalIssues);
                    // Only the Unexpected case attaches the error code as a source tag.
                    NavigationAnalyticsCollector.RegisterSourceTag(errorCode);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;

                default:
                    IsErrorState = false;
                    break;
            }

            // Everything is raised because ErrorTitle and ErrorText have no notifications of their
            // own, so the view rereads every binding at once.
            this.RaiseAllPropertiesChanged();
        }

        public IAsyncMusicCommand RetryCommand
        {
            get
            {
                // Retry records its analytics control and then reruns the whole initialisation
                // sequence, not only the step that failed.
                return new AsyncCommand(async () =>
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.AppNavBarRetry);
                    await InitialiseClientConfigurationManagerAsync();
                });
            }
        }

        /// <summary>
        /// Starts the initialisation sequence after the user has tapped retry.
        /// </summary>
        private async Task InitialiseClientConfigurationManagerAsync()
        {
            // The error is cleared before initialisation starts, so the error view hides during
            // the retry; a new failure sets the error state again through ShowErrorState.
            IsErrorState = false;
            await DoAppInitialisation();
        }

        private async Task<bool> CheckForAnonAccountState()
        {
            if (await _serialiser.ExistsAsync("AnonUser.dat", false) || await _serialiser.ExistsAsync("AuthenticatedUser.dat", false))
            {
                Logger.Debug(this, "CheckForAnonAccountState: Cached user file present");
                return true;
            }

            if (await _account.EnsureAnonStateAsync())
            {
                Logger.Debug(this, "CheckForAnonAccountState: Anon login success");
                return true;
            }

            return false;
        }
    }
}
