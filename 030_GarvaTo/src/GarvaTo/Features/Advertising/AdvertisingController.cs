namespace GarvaTo.Features.Advertising
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using GarvaTo.Features.Account;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Player;
    using Nokia.Music;
    using Nokia.Music.Private.Types.Advertising;
    using Nokia.Music.Private.Types.Config;
    using Platform = Nokia.Music.Types.Platform;

    /// <summary>
    /// Decides when banner and overlay adverts show, from the territory's advertising settings
    /// (which adverts exist, their triggers and timings), fetches them through the music service's
    /// advert API, keeps the state of the overlay on screen, and passes audio-advert play states
    /// on to the advert tracking.
    /// </summary>
    public sealed class AdvertisingController : IAdvertisingController
    {
        private readonly IDeviceDetails _deviceDetails;

        private readonly IClientDetails _clientDetails;

        private readonly IDeviceLocation _deviceLocation;

        private readonly ICurrentStoreConfiguration _storeConfiguration;

        private readonly IAudioAdTrackingController _trackingController;

        private readonly IAdvertServiceFactory _advertServiceFactory;

        private readonly IDispatcher _dispatcher;

        public AdvertisingController(
            IMusicClient musicClient,
            IDeviceDetails deviceDetails,
            IAccount account,
            IClientDetails clientDetails,
            IDeviceLocation deviceLocation,
            ICurrentStoreConfiguration storeConfiguration,
            IAudioAdTrackingController trackingController,
            IDispatcher dispatcher)
        {
            _deviceDetails = deviceDetails;
            _clientDetails = clientDetails;
            _deviceLocation = deviceLocation;
            _storeConfiguration = storeConfiguration;
            _trackingController = trackingController;
            _dispatcher = dispatcher;
            _advertServiceFactory = new AdvertServiceFactory(musicClient, deviceDetails, account, clientDetails, deviceLocation);
        }

        public bool IsAdvertisingEnabledForThisDevice
        {
            get { return Banner != null || Overlay != null; }
        }

        public bool ShouldShowOverlayAds
        {
            get { return Overlay != null; }
        }

        public bool ShouldShowBannerAds
        {
            get { return Banner != null; }
        }

        public bool AdOverlayIsActive { get; set; }

        public bool AdOverlayPending { get; set; }

        public int BannerRefreshPeriod
        {
            get { return Banner == null ? 0 : Banner.RefreshPeriod; }
        }

        public int OverlayAutoDismissPeriod
        {
            get { return Overlay == null ? 0 : Overlay.AutoDismissPeriod; }
        }

        public int OverlayDelayPeriod
        {
            get { return Overlay == null ? 0 : Overlay.AdvertPresentationDelay; }
        }

        public DateTime LastBannerImpression { get; set; }

        /// <summary>
        /// True when the adverts come from the music service's own advert API (AdvertService), so
        /// the client enforces the spacing between adverts itself.
        /// </summary>
        public bool UsingGarvaToApi
        {
            get { return _advertServiceFactory.GetAdService() is AdvertService; }
        }

        private AdvertisingConfiguration Banner
        {
            get { return _storeConfiguration.AdConfig == null ? null : _storeConfiguration.AdConfig.Banner; }
        }

        private AdvertisingConfiguration Overlay
        {
            get { return _storeConfiguration.AdConfig == null ? null : _storeConfiguration.AdConfig.Overlay; }
        }

        /// <summary>
        /// Gets an advert of the type for the trigger and mix, or null when the territory shows no
        /// such advert or does not show it on that trigger.
        /// </summary>
        public Task<IAdvert> GetNextAd(AdType adType, AdTriggerType trigger, string mixId)
        {
            AdvertisingConfiguration configuration = adType == AdType.Overlay ? Overlay : Banner;
            if (configuration == null || (configuration.Triggers != null && !configuration.Triggers.Contains(trigger)))
            {
                return Task.FromResult<IAdvert>(null);
            }

            return _advertServiceFactory.GetAdService().GetAdvertAsync(adType, trigger, mixId);
        }

        /// <summary>
        /// Gets the targeting sent with audio-advert sessions: the device's advertising id (also in
        /// the field of its platform), location, network codes and model.
        /// </summary>
        public async Task<AdParams> GetAdParams()
        {
            string advertisingId = await _deviceDetails.GetAdvertisingId();
            Platform platform = _clientDetails.Platform;
            int mcc;
            int mnc;
            var location = _deviceLocation == null ? null : _deviceLocation.Current;
            return new AdParams
            {
                AdvertisingId = advertisingId,
                AndroidId = platform == Platform.Android ? advertisingId : null,
                Idfa = platform == Platform.iOS ? advertisingId : null,
                Wuid = platform == Platform.WindowsPhone8 ? advertisingId : null,
                Waid = platform == Platform.WindowsPhone8 ? advertisingId : null,
                Latitude = location != null ? location.Latitude : (double?)null,
                Longitude = location != null ? location.Longitude : (double?)null,
                Mcc = int.TryParse(_deviceDetails.Mcc, out mcc) ? mcc : (int?)null,
                Mnc = int.TryParse(_deviceDetails.Mnc, out mnc) ? mnc : (int?)null,
                Model = _deviceDetails.ModelName,
                Manufacturer = _deviceDetails.ManufacturerName,
                Platform = platform
            };
        }

        /// <summary>
        /// An overlay is wanted while a track (not an advert) is loaded, when overlays are shown
        /// and none is on screen or waiting.
        /// </summary>
        public bool NewOverlayAdRequired(IPlayerDetails playerDetails)
        {
            return ShouldShowOverlayAds
                && !AdOverlayIsActive
                && !AdOverlayPending
                && playerDetails != null
                && playerDetails.Advert == null;
        }

        /// <summary>
        /// Passes the play state of an audio advert on to its tracking (start, pause, resume and
        /// the timed events); track play states are not tracked.
        /// </summary>
        public void PlayerProcessPlayStateChanged(IPlayerDetails playerDetails, PlayerState playerState, bool pausedByUser)
        {
            if (playerDetails != null && playerDetails.Advert != null)
            {
                _dispatcher.ToBackground(() => _trackingController.SetCurrentPlayState(playerState, playerDetails));
            }
        }

        public void RegisterPlayPostionMethod(Func<double> playPostion)
        {
            _trackingController.RegisterPlayPostionMethod(playPostion);
        }
    }
}
