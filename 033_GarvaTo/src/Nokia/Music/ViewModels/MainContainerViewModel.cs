namespace Nokia.Music.ViewModels
{
    using System.Threading.Tasks;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Advertising;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Types.Home;
    using Nokia.Music.Features.Utilities.Timers;
    using Nokia.Music.ViewModels.FTU;
    using Nokia.Music.ViewModels.Radio;

    public class MainContainerViewModel : BaseViewModel
    {
        private readonly IPlayerTimer _playPositionTimer;
        private readonly IAdvertisingController _advertisingController;
        private readonly IApplicationSettings _settings;
        private AppStartupState _appStartupState;

        public static bool IsLoaded { get; set; }

        public MainContainerViewModel(IApplicationSettings settings, BackgroundArtworkViewModel backgroundArtwork, IAdvertisingController advertisingController, IPlayerTimer timedEvent)
        {
            this.BackgroundArtwork = backgroundArtwork;
            this._advertisingController = advertisingController;
            this._playPositionTimer = timedEvent;
            this._settings = settings;
        }

        public BackgroundArtworkViewModel BackgroundArtwork { get; private set; }

        /// <summary>
        /// Each read of a command property builds a new Command instance, so bindings that compare
        /// instances will not see the same object twice.
        /// </summary>
        public IMusicCommand CloseAppCommand
        {
            get
            {
                return new Command(() => Close(this));
            }
        }

        /// <summary>
        /// Gets or sets the AppStartupState, i.e. whether we've at startup
        /// determined we are running on an unsupported device etc.
        /// </summary>
        public AppStartupState AppStartupState 
        {
            get { return this._appStartupState; }
            set { this.SetProperty(ref _appStartupState, value); }
        }

        public IMusicCommand MixesNavigateCommand 
        {
            get
            {
                return new Command(() => this.ShowViewModel<MixesContainerViewModel>());
            }
        }

        public IMusicCommand OfflineRadioNavigateCommand 
        {
            get
            {
                return new Command(() => this.ShowViewModel<OfflineRadioViewModel>());
            }
        }
        
        public void Init(string redirectToGenres)
        {
            if(!string.IsNullOrEmpty(redirectToGenres))
            {
                bool beenThroughFtu = this._settings.Value<bool>("BeenThroughFTU");

                // The stored value is read before the write below overwrites it, so this sees the
                // state from earlier runs.
                if (!beenThroughFtu)
                {
                    this.ShowViewModel<GenreSelectionViewModel>(true);
                }

                // The flag is written only by an Init that carries a redirect, so genre selection is
                // shown at most once: on the first Init that carries a non-empty redirect value.
                this._settings.PutValue("BeenThroughFTU", true);
            }
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // On an unsupported device the base resume is skipped and the playback position timer
            // is never started; setting AppStartupState is the only effect.
            if (!this.DeviceDetails.IsSupportedDevice)
            {
                this.AppStartupState = AppStartupState.UnsupportedDevice;
                return;
            }

            // The base resume finishes before the timer starts, so position updates begin only
            // after base resume work has completed.
            await base.ResumeHookAsync(suppressNavigation);

            this._playPositionTimer.Start();
        }
    }
}
