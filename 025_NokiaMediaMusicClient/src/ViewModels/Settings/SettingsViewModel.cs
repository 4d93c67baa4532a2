using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Utilities.Phone.Location;
using Nokia.Media.MusicClient.Models.NetPromoterScore;
using Nokia.Media.MusicClient.Models.Premium;
using Nokia.Media.MusicClient.Models.Radio.Enabled;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Media.MusicClient.ViewModels.Notifications;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    /// <summary>
    /// The settings page: the account, the downloads, and the links to each group of settings.
    /// </summary>
    public class SettingsViewModel : MusicViewModelBase
    {
        public SettingsViewModel()
        {
            DownloadsNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml"));
            LocationNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/LocationSettings.xaml"));
            PrivacyNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/PrivacySettings.xaml"));
            AboutNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/About.xaml"));
            AudioNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/AudioSettings.xaml"));
            AutoRefreshNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/AutoRefreshSettings.xaml"));
            FavouritesNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/FavouritesSettings.xaml"));
            LicencesNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/Licences.xaml"));
            ScanPcHelpNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/ScanPCHelp.xaml"));
            DiagnosticsNavigateCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/Diagnostics.xaml"));
            FeedbackCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/NetPromoterScore.xaml"));
        }

        [Inject]
        public IAudioQualityManager AudioQualityManager { private get; set; }

        [Inject]
        public IDownloadPipeline DownloadPipeline { private get; set; }

        [Inject]
        public IGeoProvider GeoProvider { private get; set; }

        [Inject]
        public INetPromoterScoreSettings NetPromoterScoreSettings { private get; set; }

        [Inject]
        public INetPromoterScoreTriggerModel NetPromoterScoreTriggerModel { private get; set; }

        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        [Inject]
        public INotificationsEnabledModel NotificationEnabled { private get; set; }

        [Inject]
        public IOfflineRadio OfflineRadio { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        [Inject]
        public IPrivacySettings PrivacySettings { private get; set; }

        [Inject]
        public IRadioEnabled RadioEnabled { private get; set; }

        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public ISubscriptionTemp Subscription { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        /// <summary>
        /// Gets or sets the account part of the page.
        /// </summary>
        [Inject]
        public UserSettingsViewModel UserSettings { get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }

        public string Version
        {
            get { return VersionModel != null ? VersionModel.Version : null; }
        }

        public ICommand DownloadsNavigateCommand { get; private set; }

        public ICommand LocationNavigateCommand { get; private set; }

        public ICommand PrivacyNavigateCommand { get; private set; }

        public ICommand AboutNavigateCommand { get; private set; }

        public ICommand AudioNavigateCommand { get; private set; }

        public ICommand AutoRefreshNavigateCommand { get; private set; }

        public ICommand FavouritesNavigateCommand { get; private set; }

        public ICommand LicencesNavigateCommand { get; private set; }

        public ICommand ScanPcHelpNavigateCommand { get; private set; }

        public ICommand DiagnosticsNavigateCommand { get; private set; }

        public ICommand FeedbackCommand { get; private set; }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            RaisePropertyChanged(string.Empty);
        }
    }
}
