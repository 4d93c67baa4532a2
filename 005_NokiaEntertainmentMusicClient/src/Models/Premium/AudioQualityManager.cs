using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Commands;


namespace Nokia.Entertainment.Music.Client.Models.Premium
{
    /// <summary>
    /// Class to handle all audio quality operations.
    /// </summary>
    internal class AudioQualityManager
        : NotifyPropertyChangedBase, IAudioQualityManager
    {
        /// <summary>
        /// Key used to save the setting for <see cref="AllowHighQualityOverWiFi"/>.
        /// </summary>
        private const string AllowOverWiFiKey = "allowOverWiFiKey";

        /// <summary>
        /// Key used to save the setting for <see cref="AllowHighQualityOverCellular"/>.
        /// </summary>
        private const string AllowOverCellularKey = "allowOverCellularKey";

        /// <summary>
        /// Backing variables holding application's settings, user's entitlements and network.
        /// </summary>
        private readonly ISettingsService _appSettings;
        private readonly IUserEntitlements _userEntitlements;
        private readonly IDeviceNetworkInformation _network;

        /// <summary>
        /// Backing variable holding the 'Allow High Quality over WiFi' setting.
        /// </summary>
        private bool _allowHighQualityOverWiFi;

        /// <summary>
        /// Backing variable holding the 'Allow High Quality over Cellular' setting.
        /// </summary>
        private bool _allowHighQualityOverCellular;

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value> The device identifier. </value>
        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }

        /// <summary>
        /// Gets or sets the IMusicAnalytics instance used to perform logging.
        /// </summary>
        /// <value>The analytics helper.</value>
        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Gets the preferred audio quality.
        /// </summary>
        /// <value>Preferred audio quality of type SoundQuality enumerator.</value>
        public SoundQuality Quality { get { return DetermineAudioQuality(); } }

        /// <summary>
        /// Gets or sets a value indicating whether to use high quality audio over
        /// WiFi.
        /// </summary>
        /// <value> true if allow high quality over Wi Fi, false if not. </value>
        public bool AllowHighQualityOverWiFi
        {
            get
            {
                // Without the high quality entitlement this reads false whatever is stored, so a
                // lapsed subscription hides the saved choice without erasing it.
                return _userEntitlements.HighQualityAudio &&
                        _appSettings.Get<bool>(AllowOverWiFiKey);
            }

            set
            {
                // Compares against the effective value, so while the entitlement is missing,
                // setting false is a no-op and setting true still saves.
                if(AllowHighQualityOverWiFi != value)
                {
                    _appSettings.Save(AllowOverWiFiKey, value);
                    // The backing field only serves change notification; the getter always reads
                    // the settings store.
                    SetProperty(ref _allowHighQualityOverWiFi, value, "AllowHighQualityOverWiFi");

                    // Turning Wi-Fi high quality off also turns cellular off, so cellular is never
                    // left enabled while Wi-Fi is disabled.
                    if(!value)
                    {
                        // Goes through the cellular setter, so it saves, raises its own
                        // notification and logs its own analytics event.
                        AllowHighQualityOverCellular = false;
                    }

                    MusicAnalytics.LogAction(AnalyticsEventType.PremiumOverWiFiSet,
                                             value.ToString(), false);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use high quality audio over
        /// Cellular.
        /// </summary>
        /// <value> true if allow high quality over Cellular, false if not. </value>
        public bool AllowHighQualityOverCellular
        {
            get
            {
                return _userEntitlements.HighQualityAudio &&
                        _appSettings.Get<bool>(AllowOverCellularKey);
            }

            set
            {
                // Unlike the Wi-Fi setter, only the save is guarded; notification and logging
                // below run on every assignment, even an unchanged value.
                if(AllowHighQualityOverCellular != value)
                {
                    _appSettings.Save(AllowOverCellularKey, value);
                }

                SetProperty(ref _allowHighQualityOverCellular, value,
                            "AllowHighQualityOverCellular");
                // Runs on each set, including the cascade from disabling Wi-Fi, so one user action
                // can log both events.
                MusicAnalytics.LogAction(AnalyticsEventType.PremiumOver3GSet,
                                         value.ToString(), false);
            }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AudioQualityManager"></see> class.
        /// </summary>
        /// <param name="appSettings"> The application settings. </param>
        /// <param name="userEntitlements">
        /// The application/user entitlements.
        /// </param>
        /// <param name="network"> The network interface. </param>
        /// <param name="dispatcher"> The dispatcher. </param>
        public AudioQualityManager(ISettingsService appSettings,
                                   IUserEntitlements userEntitlements,
                                   IDeviceNetworkInformation network,
                                   IDispatcher dispatcher)
                                   : base(dispatcher)
        {
            _appSettings = appSettings;
            _userEntitlements = userEntitlements;
            this._network = network;

            // First run defaults Wi-Fi high quality to on; cellular has no default saved, so it
            // starts as whatever Get returns for a missing key.
            if(!appSettings.ContainsKey(AllowOverWiFiKey))
            {
                appSettings.Save(AllowOverWiFiKey, true);
            }
        }

        /// <summary>
        /// Returns whether high quality should be used based on the
        /// current network connection type.
        /// </summary>
        /// <returns> true if high quality should be used, false if not. </returns>
        private bool UseHighQuality()
        {
            // Read on every Quality access, so a network change takes effect on the next read
            // without any stored state.
            switch(_network.NetworkConnectionType)
            {
                case NetworkConnectionType.Cellular:
                    return AllowHighQualityOverCellular;

                case NetworkConnectionType.Wifi:
                    return AllowHighQualityOverWiFi;

                // Any connection type other than cellular or Wi-Fi, including none, never gets
                // high quality.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines what sound quality should be used based on user's entitlements,
        /// network connection type, and device platform.
        /// </summary>
        /// <returns> The sound quality. </returns>
        private SoundQuality DetermineAudioQuality()
        {
            // Entitled users get High or Standard only, never Powersave, even on devices that are
            // not Nokia devices.
            if(_userEntitlements.HighQualityAudio)
            {
                if(!UseHighQuality())
                {
                    return SoundQuality.Normal;
                }

                return SoundQuality.High;
            }

            // Depends on the injected DeviceIdentifier; non-entitled users read Quality only after
            // injection has set it.
            if(DeviceIdentifier.IsNokiaDevice)
            {
                return SoundQuality.Normal;
            }

            // Non-entitled users on devices that are not Nokia devices fall back to the power
            // saving quality.
            return SoundQuality.Low;
        }
    }
}
