namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.Premium;
    using Nokia.Utilities.Phone.Input;
    using System;
    using System.Windows.Input;

    /// <summary>
    /// The view model for the <see cref="PhoneView.AudioSettingsPage"/>
    /// </summary>
    public class AudioSettingsViewModel : MusicViewModelBase
    {
        private readonly IUserEntitlements userEntitlements;

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioSettingsViewModel"/> class.
        /// </summary>
        /// <param name="userEntitlements">The user entitlements contract.</param>
        public AudioSettingsViewModel(IUserEntitlements userEntitlements)
        {
            this.userEntitlements = userEntitlements;
            this.NavigateToPremiumCommand = new DelegateCommand(this.OnNavigateToPremiumCommand);
        }

        /// <summary>
        /// Gets or sets the Analytics object.
        /// INJECTED: IMusicClientAnalytics
        /// </summary>
        [Inject]
        public IMusicClientAnalytics Analytics { get; set; }

        /// <summary>
        /// Gets or sets the audio quality Manager for checking 'Account' and Settings.
        /// INJECTED: IAudioQualityManager
        /// </summary>
        [Inject]
        public IAudioQualityManager AudioQualityManager { private get; set; }

        /// <summary>
        /// Gets or sets the sign in manager.
        /// INJECTED: ISignInManager
        /// </summary>
        [Inject]
        public ISignInManager SignInManager { get; set; }

        /// <summary>
        /// Gets a value indicating whether high-quality audio should be downloaded when (and if) another network is unavailable.
        /// </summary>
        public bool AllowOverCellular
        {
            get
            {
                // Reads and writes go straight to the manager; this view model holds no copy of
                // the setting.
                return this.AudioQualityManager.AllowHighQualityOverCellular;
            }

            set
            {
                this.AudioQualityManager.AllowHighQualityOverCellular = value;
                this.RaisePropertyChanged(() => this.AllowOverCellular);
            }
        }

        /// <summary>
        /// Gets a value indicating whether high-quality audio should be downloaded when (and if) another network is unavailable.
        /// </summary>
        public bool AllowOverWiFi
        {
            get
            {
                return this.AudioQualityManager.AllowHighQualityOverWiFi;
            }

            set
            {
                this.AudioQualityManager.AllowHighQualityOverWiFi = value;
                this.RaisePropertyChanged(() => this.AllowOverWiFi);
                // The cellular option shows only when WiFi high quality is on, so both dependants
                // are re-raised.
                this.RaisePropertyChanged(() => this.AllowOverCellular);
                this.RaisePropertyChanged(() => this.DisplayAllowOverCellular);
            }
        }

        /// <summary>
        /// Gets i a value indicating whether is high quality audio is allowed should
        /// </summary>
        public bool DisplayAllowOverCellular
        {
            get
            {
                // Cellular is offered only when the settings are shown at all and WiFi high
                // quality is already on.
                return this.DisplayAudioSettings && this.AudioQualityManager.AllowHighQualityOverWiFi;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is high quality audio is allowed should
        /// </summary>
        public bool DisplayAudioSettings
        {
            get
            {
                // Requires both the high quality audio entitlement and a valid signed-in account;
                // SignInManager.CurrentUser is read on every evaluation.
                return (bool)this.userEntitlements.HighQualityAudio &&
                        this.SignInManager.CurrentUser.AccountState == Music.Features.Account.AccountState.FullAccount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a user is unlicesnsed and can upgrade
        /// </summary>
        public bool DisplayPremiumNag
        {
            get
            {
                // The upgrade prompt depends only on the entitlement, independent of sign-in
                // state.
                return this.userEntitlements.HighQualityAudio.CanUpgrade;
            }
        }

        /// <summary>
        /// Gets  the command to raise when the user wants to navigate to the premium page.
        /// </summary>
        public ICommand NavigateToPremiumCommand { get; private set; }

        /// <summary>
        /// Disposes of resources associated with the
        /// <see cref="Nokia.Media.MusicClient.ViewModels.Settings.AudioSettingsViewModel"/> when navigating away.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            // Unsubscribing here matches the subscription made on navigation to, so handlers are
            // not stacked across visits.
            this.SignInManager.SigninStateChanged -= this.UserSignInStateChanged;
        }

        /// <summary>
        /// Loads the resources asssociated with the <see cref="Nokia.Media.MusicClient.ViewModels.Settings.AudioSettingsViewModel"/>
        /// when navigating to.
        /// </summary>
        ///<remarks>We may be suppressing unauthorised access if this fails due to offline.
        /// It does not matter, just use the stored credentials to show the dialog.
        /// </remarks>
        protected override void NavigatedToHook()
        {
            // Subscribing before the sign-in call lets any state change it causes update the
            // bindings.
            this.SignInManager.SigninStateChanged += this.UserSignInStateChanged;

            // don't await this.
            this.SignInManager.PerformSecureOperation(null, null, false, true, true);
            // Bindings are refreshed at once from the stored state, without waiting for the
            // sign-in operation.
            this.Refresh();
        }

        /// <summary>
        /// Navigates the user to the premium page.
        /// </summary>
        private void OnNavigateToPremiumCommand()
        {
            // The source is recorded before navigating so the premium page can attribute the
            // upgrade to audio quality.
            this.Analytics.SubscriptionSource = SubscriptionSource.AudioQuality;
            this.Navigation.NavigateTo("/Pages/Premium/Premium.xaml?InitPayment={0}");
        }

        /// <summary>
        /// Causes the bound properties to be reevaluated.
        /// </summary>
        private void Refresh()
        {
            this.RaisePropertyChanged(() => this.DisplayPremiumNag);
            this.RaisePropertyChanged(() => this.DisplayAudioSettings);
            this.RaisePropertyChanged(() => this.DisplayAllowOverCellular);
        }

        /// <param name="state">Current sign-in state.</param>
        /// <param name="territoryChangeForced">Not used for this usage.</param>
        private void UserSignInStateChanged(SignedInState state, bool territoryChangeForced)
        {
            // Any sign-in change can alter entitlement and account state, so all derived flags are
            // re-raised.
            this.Refresh();
        }
    }
}
