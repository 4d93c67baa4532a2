/*
 * Drives the startup page, which shows either the splash screen or the terms and conditions.
 * InitAsync checks whether new terms are waiting. If they are, it reports an interrupted start and
 * waits for AcceptTermsCommand; otherwise it runs app initialisation at once. Each initialisation
 * pass calls IAppInitialisation.StartAsync, marks the app ready for analytics, and navigates to
 * LastMixInfoViewModel or WeAreSorryViewModel depending on platform and config loading. It then
 * runs delayed initialisation. The error-state members hold translated texts for a failed start,
 * and RetryCommand clears that state and runs initialisation again.
 */
using System;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.FTU;
using GarvaTo.Features;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Startup;
using GarvaTo.Features.TermsAndConditions;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels
{
    public class AppStartupViewModel : BaseViewModel
    {
        private readonly IAppStartAnalyticsCollector _appStartAnalyticsCollector;
        private readonly IMvxAppStart _appStartup;
        private readonly ITermsPrivacyModel _termsPrivacyModel;
        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly IUserConfig _config;
        /// <summary>
        /// Set by Init from the navigation parameter and cleared once the first navigation after
        /// initialisation has been requested.
        /// </summary>
        private string _deepLink;
        private bool _showTermsAndConditions;
        private bool _storeAvailable;
        private ITermsAndConditionsManager _termsAndConditionsManager;
        private bool _isErrorState;

        public AppStartupViewModel(IMvxAppStart appStartup, 
            IAppInitialisation appInit, 
            ITermsPrivacyModel termsPrivacyModel,
            IMvxWebBrowserTask webBrowser, IAppStartAnalyticsCollector appStartAnalyticsCollector,
            ITermsAndConditionsManager termsAndConditionsManager,
            IUserConfig config)
        {
            _termsPrivacyModel = termsPrivacyModel;
            _webBrowser = webBrowser;
            // Starts true and can change only through the private setter of StoreAvailable.
            _storeAvailable = true;
            AppInitialisation = appInit;
            _appStartAnalyticsCollector = appStartAnalyticsCollector;
            _appStartup = appStartup;
            _termsAndConditionsManager = termsAndConditionsManager;
            _config = config;
        }

        public IAppInitialisation AppInitialisation { get; private set; }
        
        #region Properties

        public override NavigationPage NavigationPageName
        {
            // Recomputed on every read from the terms flag, so the page name follows
            // ShowTermsAndConditions.
            get { return _showTermsAndConditions ? NavigationPage.TermsAndConditions : NavigationPage.SplashScreen; }
        }

        public string PrivacyLink
        {
            get
            {
                // The link template and the platform are passed to LinksHelper.FormatSettingsLink
                // on every read; nothing is cached.
                return LinksHelper.FormatSettingsLink("http://www.tuneservice.example/privacy?language={0}&country={1}&device={2}", ClientDetails.Platform);
            }
        }

        public string ServiceTermsLink
        {
            get
            {
                return LinksHelper.FormatSettingsLink("http://www.tuneservice.example/service-terms?language={0}&country={1}&device={2}", ClientDetails.Platform);
            }
        }

        public bool IsNewTermsAndConditionsAvailable
        {
            get { return _termsAndConditionsManager.IsNewTermsAndConditionsAvailable; }
        }

        #endregion

        #region Init

        /// <summary>
        /// MvvmCross calls Init with the navigation parameter that matches the deepLink name.
        /// </summary>
        public void Init(string deepLink)
        {
            _deepLink = deepLink;
        }

        /// <summary>
        /// The manager is queried only while the flag is false. Once the flag is set, it stays set
        /// until AcceptTermsCommandAsync clears it, so initialisation is held back on every call
        /// until then.
        /// </summary>
        public async Task InitAsync()
        {
            if (!ShowTermsAndConditions)
            {
                // Do not cache this value, we must be able to respond when it changes.
                ShowTermsAndConditions = _termsAndConditionsManager.IsNewTermsAndConditionsAvailable;
            }

            // Don't do the app initialisation until terms and conditions are accepted.
            if (ShowTermsAndConditions)
            {
                // Initialisation is deferred here; AcceptTermsCommandAsync starts it after the
                // user accepts.
                AppStartAnalyticsCollector.Interrupted();
            }
            else
            {
                await DoAppInitialisationAsync();
            }
        }

        /// <summary>
        /// Returns an already completed no-op task, so resuming this page neither reruns
        /// initialisation nor navigates.
        /// </summary>
        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            return TaskUtility.NoOperation();
        }
        #endregion

        #region Initialisation
        
        /// <summary>
        /// Shared by InitAsync, terms acceptance and RetryCommand. Each call runs StartAsync again
        /// and passes its state on for navigation.
        /// </summary>
        private async Task DoAppInitialisationAsync()
        {
            Logger.Debug(this, "Starting app initialisation");
            var initResult = await AppInitialisation.StartAsync();
            await ProcessAppInitialisationResultAsync(initResult);
        }

        /// <summary>
        /// Registers app readiness with analytics before choosing the next page. The delayed
        /// initialisation runs only after the navigation request; because of ConfigureAwait(false),
        /// that work may continue off the calling thread.
        /// </summary>
        private async Task ProcessAppInitialisationResultAsync(AppInitialisationState result)
        {
            _appStartAnalyticsCollector.RegisterAppReady();

            if (ClientDetails.Platform == Platform.WindowsPhone81)
            {
                //WP 8.1 client does not use shell config.
                ShowViewModel<WeAreSorryViewModel>();
            }
            else
            {
                // A false result sends the user to WeAreSorryViewModel instead of
                // LastMixInfoViewModel.
                var configLoaded = await _config.LoadConfigAsync(true);
                if (configLoaded)
                {
                    ShowViewModel<LastMixInfoViewModel>();
                }
                else
                {
                    ShowViewModel<WeAreSorryViewModel>();
                }
            }

            // Cleared so that later passes, such as a retry, do not act on the same deep link
            // again.
            _deepLink = null;

            // Do work after the app has started (after the FTU and terms and conditions are accepted).
            await AppInitialisation.DoDelayedInitialisationAsync().ConfigureAwait(false);
        }
        
        #endregion

        #region Initialisation Properties

        public bool ShowTermsAndConditions
        {
            get { return _showTermsAndConditions; }
            set
            {
                // The equality check means a change notification is raised only for a real change
                // of value.
                if (_showTermsAndConditions != value)
                {
                    SetProperty(ref _showTermsAndConditions, value);
                }
            }
        }

        public bool StoreAvailable
        {
            get { return _storeAvailable; }
            private set
            {
                if (_storeAvailable != value)
                {
                    SetProperty(ref _storeAvailable, value);
                }
            }
        }

        #endregion

        #region Commands

        public IMusicCommand PrivacyPolicyNavigateCommand
        {
            get
            {
                return BuildWebLinkCommand(PrivacyLink);
            }
        }

        public IMusicCommand ServiceTermsNavigateCommand
        {
            get
            {
                return BuildWebLinkCommand(ServiceTermsLink);
            }
        }

        /// <summary>
        /// Each read builds a new AsyncCommand instance around the same method.
        /// </summary>
        public IAsyncMusicCommand AcceptTermsCommand
        {
            get
            {
                return new AsyncCommand(AcceptTermsCommandAsync);
            }
        }

        /// <summary>
        /// The url is captured when the command is built, so each read of the command properties
        /// formats the link again.
        /// </summary>
        private IMusicCommand BuildWebLinkCommand(string url)
        {
            return new Command(() => _webBrowser.ShowWebPage(url)); 
        }

        /// <summary>
        /// Order matters here. Consent flags are set and terms marked accepted first. Clearing
        /// ShowTermsAndConditions switches the page name back to the splash screen. The manager is
        /// told before initialisation, so a later InitAsync no longer sees new terms pending.
        /// </summary>
        private async Task AcceptTermsCommandAsync()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.AcceptControl);

            _termsPrivacyModel.AllowUsageData = true;
            _termsPrivacyModel.UseMyLocation = true;
            Logger.Info(this, "AcceptTermsCommandAsync");
            _termsPrivacyModel.MarkTermsAccepted();
            ShowTermsAndConditions = false;
            _termsAndConditionsManager.AcceptTermsAndConditions();
            await DoAppInitialisationAsync();
        }
        #endregion

        #region ErrorState Properties
        public bool IsErrorState
        {
            get { return _isErrorState; }
            private set
            {
                if (_isErrorState != value)
                {
                    SetProperty(ref _isErrorState, value);
                }
            }
        }

        public string ErrorText { get; private set; }

        public string ErrorTitle { get; private set; }

        /// <summary>
        /// Sets the translated title and text and an analytics sub-page for the given state, then
        /// registers an end point. ServiceConfigurationError also records errorCode as a source
        /// tag. An unknown state resets IsErrorState to false and leaves the previous texts as they
        /// are.
        /// </summary>
        private void ShowErrorState(ErrorState state, string errorCode)
        {
            IsErrorState = true;

            switch (state)
            {
                case ErrorState.NoInternetConnection:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorInternetNotWorking;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.NetworkNotConnectedEmptyLight);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;
                case ErrorState.NoNetwork:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorInternetLimitedConnection;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.NetworkNotConnectedEmpty);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;
                case ErrorState.WrongTimeDate:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorDateTime;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.SystemErrorGenericEmpty);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;
                // TechnicalIssues and ServiceConfigurationError show the same text; they differ
                // only in the analytics sub-page and the source tag.
                case ErrorState.TechnicalIssues:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorTechnicalIssues;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.SystemErrorTechInterGenericEmpty);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;
                case ErrorState.ServiceConfigurationError:
                    ErrorTitle = Translation.C_FTUErrorHeading;
                    ErrorText = Translation.C_FTUErrorTechnicalIssues;
                    NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.SystemErrorServiceConfigError);
                    NavigationAnalyticsCollector.RegisterSourceTag(errorCode);
                    NavigationAnalyticsCollector.RegisterEndPoint();
                    break;
                default:
                    IsErrorState = false;
                    break;
            }

            // Needed because ErrorTitle and ErrorText are plain auto-properties that raise no
            // change notification of their own.
            RaiseAllPropertiesChanged();
        }
        #endregion

        #region ErrorState Commands

        /// <summary>
        /// Each read returns a new command. Running it registers the Retry control and starts
        /// initialisation again.
        /// </summary>
        public IAsyncMusicCommand RetryCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                    {
                        NavigationAnalyticsCollector.RegisterControl(NavigationControl.Retry);
                        await InitialiseClientConfigurationManagerAsync();
                    });
            }
        }

        private async Task InitialiseClientConfigurationManagerAsync()
        {
            // Cleared before reinitialising, so the error view is hidden while the new attempt
            // runs.
            IsErrorState = false;

            await DoAppInitialisationAsync();
        }
        #endregion

    }
}
