namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    using Nokia.Media.MusicClient.Models.Location;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Utilities.Phone.Input;
    using System.Windows.Input;

    /// <summary>
    /// View model for the <see cref="PhoneView.LocationSettingsPage"/>
    /// </summary>
    public class LocationSettingsViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocationSettingsViewModel"/> class.
        /// </summary>
        public LocationSettingsViewModel()
        {
            this.PrivacyStatementNavigateCommand = new DelegateCommand(this.OnPrivacyStatementNavigateCommand);
        }

        /// <summary>
        /// Gets or sets the UserLocationPermission.
        /// INJECTED: ISharedUserLocationPermission
        /// </summary>
        [Inject]
        public ISharedUserLocationPermission SharedUserLocationPermission { get; set; }

        /// <summary>
        /// Gets or sets the TermsOfService.
        /// INJECTED: ITermsOfService
        /// </summary>
        [Inject]
        public ITermsOfService TermsOfService { private get; set; }

        /// <summary>
        /// Gets the command to raise when the user wants to navigate to the Music Privacy Policy page.
        /// </summary>
        public ICommand PrivacyStatementNavigateCommand { get; private set; }

        /// <summary>
        /// Respond to a request to navigate to the music privacy policy.
        /// </summary>
        private void OnPrivacyStatementNavigateCommand()
        {
            // The privacy policy is opened by the terms of service model, not by page navigation
            // here.
            this.TermsOfService.LaunchMusicPrivacyPolicy();
        }
    }
}
