using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Location;
using Nokia.Media.MusicClient.Models.Panorama;
using Nokia.Media.MusicClient.Models.Taste;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Media.MusicClient.Models.Account;

namespace Nokia.Media.MusicClient.ViewModels.FTU
{
    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Utilities.Phone;
    using Nokia.Utilities.Logging;
    using Nokia.Music.Types;


    /// <summary>
    /// FIrst Time Use view model for first time launch of Music client app.
    /// Users are required to view consent dialogs, store taste profile selections and redirect to the relevant next page view
    /// </summary>
    public sealed class FirstTimeUseViewModel : MusicViewModelBase
    {
        #region Consts
        private const string HasCheckedTasteProfileOnFTU = "HasCheckedTasteProfileOnFTU";
        private const string HasSeenGpsMessageKey = "hasSeenGPSMessageKey";
        private const string HasSeenWelcomeMessageKey = "hasSeenWelcomeMessageKey";
        #endregion

        #region Member Variables
        /// <summary>
        /// Data model interface to handling getting recommendation for taste profile
        /// </summary>
        private readonly IPanoramaModel _panoramaModel;

        /// <summary>
        /// Boolean specifying whether taste profile was aborted.
        /// </summary>
        private bool _tasteProfileAborted;

        /// <summary>
        /// Boolean specifying whether usage capture is enabled.
        /// </summary>
        private bool _usageDataCaptureEnabled;

        /// <summary>
        /// Boolean specifying whether user location is enabled.
        /// </summary>
        private bool _userLocationEnabled;

        /// <summary>
        /// Replaceable through KernelStoreInitilization so the store start-up step can be swapped,
        /// for example in tests.
        /// </summary>
        private Action _kernelStoreInitilization = () => KernelLoader.StoreInitilization();

        /// <summary>
        /// Initiate Playback model object, which is responsible for handling play requests from external sources
        /// </summary>
        private IInitiatePlaybackModel _initiatePlaybackModel;

        /// <summary>
        /// Private field that checks if location prompt is displayed.
        /// </summary>
        private bool? _showLocationPrompt;

        /// <summary>
        /// Private field that checks if welcome prompt is displayed.
        /// </summary>
        private bool? _showWelcomePrompt;

        /// <summary>
        /// Private field to hold whether the taste profile is loading
        /// </summary>
        private bool _showLoadingTasteProfile;

        #endregion

        #region Properties

        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        [Inject]
        public IPrivacySettings PrivacySettings { get; set; }

        [Inject]
        public ITasteProfile TasteProfile { get; set; }

        [Inject]
        public ITermsOfService TermsOfService { private get; set; }

        [Inject]
        public ISharedUserLocationPermission UserLocationPermission { get; set; }

        /// <summary>
        /// Page to navigate to after the FTU, e.g. store or panoramaURL
        /// </summary>
        public string ExitFtuPage { get; set; }

        /// <summary>
        /// Command to navigate to Microsoft's Privacy Statement.
        /// </summary>
        public ICommand MicrosoftPrivacyStatementNavigateCommand { get; private set; }

        /// <summary>
        /// Command to navigate to Nokia Music's Privacy Policy
        /// </summary>
        public ICommand MusicPrivacyNavigateCommand { get; private set; }
        
        /// <summary>
        /// Command to navigate to Nokia's privacy policy.
        /// </summary>
        public ICommand NokiaPrivacyNavigateCommand { get; private set; }

        /// <summary>
        /// Command to navigate to Nokia's Terms of Service.
        /// </summary>
        public ICommand NokiaTermsNavigateCommand { get; private set; }

        /// <summary>
        /// Getter setter to playback settings uri
        /// </summary>
        public IDictionary<string, string> PlaybackSettings { get; set; }

        /// <summary>
        /// Public field that contains true if location dialog should be displayed.
        /// </summary>
        public bool ShowLocationPrompt
        {
            get
            {
                // Worked out once from settings and cached; later changes to the setting are not
                // seen until the private setter assigns a value.
                if (!_showLocationPrompt.HasValue)
                {
                    _showLocationPrompt = !ApplicationSettings.Contains(HasSeenGpsMessageKey);
                }

                return _showLocationPrompt.Value;
            }

            private set
            {
                SetProperty(ref this._showLocationPrompt, value);
            }
        }

        /// <summary>
        /// Public field that contains true, if welcome prompt should be displayed.
        /// </summary>
        public bool ShowWelcomePrompt
        {
            get
            {
                if (!_showWelcomePrompt.HasValue)
                {
                    // Shown again when the stored privacy agreement version is out of date, even
                    // if the welcome was already seen.
                    _showWelcomePrompt = !ApplicationSettings.Contains(HasSeenWelcomeMessageKey) ||
                        this.PrivacySettings.IsNewPrivacyAgreement;
                }

                return _showWelcomePrompt.Value;
            }

            private set
            {
                SetProperty(ref this._showWelcomePrompt, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean specifying whether usage data capture is enabled.
        /// </summary>
        public Boolean UsageDataCaptureEnabled
        {
            get { return this._usageDataCaptureEnabled; }
            set { SetProperty(ref this._usageDataCaptureEnabled, value); }
        }

        /// <summary>
        /// Gets or sets a boolean specifying whether user location is enabled.
        /// </summary>
        public Boolean UserLocationEnabled
        {
            get { return this._userLocationEnabled; }
            set { SetProperty(ref this._userLocationEnabled, value); }
        }

        /// <summary>
        /// Whether FTU is loading the taste profile
        /// </summary>
        public bool ShowLoadingTasteProfile
        {
            get { return this._showLoadingTasteProfile;}
            private set { SetProperty(ref this._showLoadingTasteProfile, value); }
        }

        /// <summary>
        /// Executed when the welcome prompt continue button is pressed.
        /// </summary>
        public Action KernelStoreInitilization
        {
            get { return _kernelStoreInitilization; }
            set { _kernelStoreInitilization = value; }
        }

        /// <summary>
        /// Command which execute when welcome page continue button is pressed.
        /// </summary>
        public ICommand WelcomePromptContinueCommand { get; private set; }
        #endregion

        #region Constructors

        public FirstTimeUseViewModel(IPanoramaModel panoramaModel, IInitiatePlaybackModel initiatePlaybackModel)
        {
            _panoramaModel = panoramaModel;
            _initiatePlaybackModel = initiatePlaybackModel;
            this.NokiaTermsNavigateCommand = new DelegateCommand(this.OnNokiaTermsNavigateCommand);
            this.NokiaPrivacyNavigateCommand = new DelegateCommand(this.OnNokiaPrivacyNavigateCommand);
            this.MusicPrivacyNavigateCommand = new DelegateCommand(this.OnMusicPrivacyNavigateCommand);
            this.WelcomePromptContinueCommand = new DelegateCommand(this.OnWelcomePromptContinueCommand);
            // Both consents start enabled, so the user must turn them off to decline.
            this._usageDataCaptureEnabled = true;
            this._userLocationEnabled = true;
        }
        #endregion

        #region Member Methods

        public void EnsureKernelLoaded()
        {
            if (!KernelLoader.HasLoaded)
            {
                KernelLoader.InitialiseComponents(KernelLoaderFeatureSet.Full, false);
            }
        }

        /// <summary>
        /// Task to execute on timeout
        /// </summary>
        public void OnTasteProfileTimeout()
        {
            Logger.Warning(this, "Fetching user taste profile timed out, directing user to home panorama");
            // Set before navigating so OnWelcomePromptContinueCommand, still waiting on the taste
            // profile, does not navigate a second time.
            this._tasteProfileAborted = true;
            // The timeout may fire off the UI thread, so navigation is sent to the dispatcher.
            ApplicationDispatcher.UiDispatch(
                () =>
                Navigation.NavigateTo(this.ExitFtuPage));
        }

        /// <summary>
        /// Hook for work on navigation to the viewmodel.
        /// </summary>
        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            // Resets the loading indicator when the user comes back to this page after navigating
            // away.
            this.ShowLoadingTasteProfile = false;
        }

        /// <summary>
        /// Event handler for navigation towards the Music Privacy.
        /// </summary>
        private void OnMusicPrivacyNavigateCommand()
        {
            this.TermsOfService.LaunchMusicPrivacyPolicy();
        }

        /// <summary>
        /// Event handler for navigation towards the Nokia privacy policy.
        /// </summary>
        private void OnNokiaPrivacyNavigateCommand()
        {
            this.TermsOfService.LaunchNokiaPrivacyPolicy();
        }

        /// <summary>
        /// Event handler for navigation towards the Nokia terms of service.
        /// </summary>
        private void OnNokiaTermsNavigateCommand()
        {
            this.TermsOfService.LaunchNokiaServiceTerms();
        }

        /// <summary>
        /// Event handler for tapping on the welcome prompt continue button.
        /// </summary>
        private async void OnWelcomePromptContinueCommand()
        {
            // Consent choices are written before the flags and persisted together below, so a
            // stored "seen" flag always comes with a stored choice.
            this.PrivacySettings.SecondaryDataCaptureEnabled = this.UsageDataCaptureEnabled;

            this.UserLocationPermission.UserPermissionGranted = this.UserLocationEnabled;
            this.ApplicationSettings.Set(HasSeenWelcomeMessageKey, true);

            this.ApplicationSettings.Set(HasSeenGpsMessageKey, true);

            // Resets the privacy changed flag.
            this.PrivacySettings.PersistPrivacyAgreementVersion();
            this.ApplicationSettings.Persist();
            // Analytics starts only after the usage-data choice is saved, so it starts with the
            // user's setting.
            this.MusicClientAnalytics.Initialise();

            this.ShowWelcomePrompt = false;
            this.ShowLocationPrompt = false;
            _kernelStoreInitilization();

            // An external play request takes priority; if playback does not start, the user goes
            // to the main page instead of ExitFtuPage.
            if (this.PlaybackSettings != null)
            {
                bool playStarted = await _initiatePlaybackModel.PlayFromNavigationQueryStringAsync(this.PlaybackSettings);
                this.Navigation.NavigateTo(playStarted ? this.ExitFtuPage : "/Pages/Main/MainPage.xaml");
            }
            else if (this.ExitFtuPage.Contains("/Pages/Settings/RedeemVoucher.xaml"))
            {
                this.Navigation.NavigateTo(this.ExitFtuPage);
            }
            else if (this.ExitFtuPage.Contains("/Pages/Store/SearchResults.xaml?searchText={0}".Substring(0, 43)))
            {
                this.Navigation.NavigateTo(this.ExitFtuPage);
            }
            else
            {
                // Only the home route checks the taste profile, so only it shows the loading
                // indicator.
                this.ShowLoadingTasteProfile = true;

                // Set before the fetch, so the check counts as done even if the timeout stops it.
                this.ApplicationSettings.Set(HasCheckedTasteProfileOnFTU, true);

                await _panoramaModel.FetchHomeViewAsync();

                TasteProfileState state = await this.TasteProfile.CheckTasteProfileExists();

                // The timeout has already sent the user to ExitFtuPage; navigating again would
                // stack a second page.
                if (this._tasteProfileAborted)
                {
                    return;
                }

                if (state == TasteProfileState.NoProfile)
                {
                    // With no taste profile the user is sent to pick artists instead of the exit
                    // page.
                    this.Navigation.NavigateTo("/Pages/FTU/SelectArtistsFTU.xaml?isFirstTimeUse={0}", true);
                }
                else
                {
                    this.Navigation.NavigateTo(this.ExitFtuPage);
                }
            }
        }
        #endregion
    }
}
