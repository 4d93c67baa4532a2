namespace Nokia.Music.Features.Advertising
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Analytics.Collectors;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Private.Types.Config;
    using Platform = Nokia.Music.Types.Platform;

    /// <summary>
    /// Decides when banner and overlay adverts show, from the territory's advertising settings
    /// (which adverts exist, their triggers and timings), fetches them through the advert service,
    /// keeps the state of the advert on screen, and passes audio-advert play states on to the
    /// advert tracking.
    /// </summary>
    public sealed class AdvertisingController : IAdvertisingController
    {
        private readonly IDeviceDetails _deviceDetails;

        private readonly ICurrentStoreConfiguration _storeConfiguration;

        private readonly Platform _platform;

        private readonly ITrackingController _trackingController;

        private readonly IAdvertServiceFactory _advertServiceFactory;

        private readonly IDispatcher _dispatcher;

        public AdvertisingController(
            IMusicClient musicClient,
            IDeviceDetails deviceDetails,
            IAccount account,
            ICurrentStoreConfiguration storeConfiguration,
            Platform platform,
            IAdAnalyticsCollector adAnalyticsCollector,
            ITrackingController trackingController,
            IAdvertServiceFactory advertServiceFactory,
            IDispatcher dispatcher)
        {
            this._deviceDetails = deviceDetails;
            this._storeConfiguration = storeConfiguration;
            this._platform = platform;
            this._trackingController = trackingController;
            this._advertServiceFactory = advertServiceFactory;
            this._dispatcher = dispatcher;
        }

        public bool IsAdvertisingEnabledForThisDevice
        {
            get { return this.Banner != null || this.Overlay != null; }
        }

        public bool ShouldShowOverlayAds
        {
            get { return this.Overlay != null; }
        }

        public bool ShouldShowBannerAds
        {
            get { return this.Banner != null; }
        }

        public bool AdOverlayIsActive { get; set; }

        public bool AdBannerIsActive { get; set; }

        public bool AdOverlayPending { get; set; }

        public IAdvert CurrentAdOverlay { get; set; }

        public IAdvert CurrentAdBanner { get; set; }

        public int BannerRefreshPeriod
        {
            get { return this.Banner == null ? 0 : this.Banner.RefreshPeriod; }
        }

        public int OverlayAutoDismissPeriod
        {
            get { return this.Overlay == null ? 0 : this.Overlay.AutoDismissPeriod; }
        }

        public int OverlayDelayPeriod
        {
            get { return this.Overlay == null ? 0 : this.Overlay.AdvertPresentationDelay; }
        }

        public DateTime LastBannerImpression { get; set; }

        private AdvertisingConfiguration Banner
        {
            get { return this._storeConfiguration.AdConfig == null ? null : this._storeConfiguration.AdConfig.Banner; }
        }

        private AdvertisingConfiguration Overlay
        {
            get { return this._storeConfiguration.AdConfig == null ? null : this._storeConfiguration.AdConfig.Overlay; }
        }

        /// <summary>
        /// Gets an advert of the type for the trigger, or null when the territory shows no such
        /// advert or does not show it on that trigger.
        /// </summary>
        public Task<IAdvert> GetNextAd(AdType adType, AdTriggerType trigger)
        {
            AdvertisingConfiguration configuration = adType == AdType.Overlay ? this.Overlay : this.Banner;
            if (configuration == null || (configuration.Triggers != null && !configuration.Triggers.Contains(trigger)))
            {
                return Task.FromResult<IAdvert>(null);
            }

            return this._advertServiceFactory.GetAdService().GetAdvertAsync(adType, trigger);
        }

        /// <summary>
        /// Gets the targeting sent with audio-advert sessions: the device's advertising id (also in
        /// the field of its platform), network codes and model.
        /// </summary>
        public async Task<AdParams> GetAdParams()
        {
            string advertisingId = await this._deviceDetails.GetAdvertisingId();
            int mcc;
            int mnc;
            return new AdParams
            {
                AdvertisingId = advertisingId,
                AndroidId = this._platform == Platform.Android ? advertisingId : null,
                Idfa = this._platform == Platform.Ios ? advertisingId : null,
                Wuid = this._platform == Platform.Wow ? advertisingId : null,
                Waid = this._platform == Platform.Windows81 ? advertisingId : null,
                Mcc = int.TryParse(this._deviceDetails.Mcc, out mcc) ? mcc : (int?)null,
                Mnc = int.TryParse(this._deviceDetails.Mnc, out mnc) ? mnc : (int?)null,
                Model = this._deviceDetails.ModelName
            };
        }

        /// <summary>
        /// An overlay is wanted while a track (not an advert) is loaded, when overlays are shown
        /// and none is on screen or waiting.
        /// </summary>
        public bool NewOverlayAdRequired(IPlayerDetails playerDetails)
        {
            return this.ShouldShowOverlayAds
                && !this.AdOverlayIsActive
                && !this.AdOverlayPending
                && playerDetails != null
                && playerDetails.Advert == null;
        }

        /// <summary>
        /// Passes the play state of an audio advert on to its tracking (start, pause, resume and
        /// the timed events); track play states are not tracked.
        /// </summary>
        public void PlayerProcessPlayStateChanged(IPlayerDetailsBase playerDetails, PlayerState playerState, bool pausedByUser)
        {
            if (playerDetails != null && playerDetails.Advert != null)
            {
                this._dispatcher.ToBackground(() => this._trackingController.SetCurrentPlayState(playerState, playerDetails));
            }
        }

        public void RegisterPlayPostionMethod(Func<double> playPostion)
        {
            this._trackingController.RegisterPlayPostionMethod(playPostion);
        }
    }
}
