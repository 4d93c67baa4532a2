using System;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;

namespace GarvaTo.Features.Environment
{
    /// <summary>
    /// Supports the selection of a quality level to be requested from the service based on the device state and app settings
    /// </summary>
    public class SoundQualitySelector : ISoundQualitySelector
    {
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IClientSettings _clientSettings;
        private readonly IDeviceDetails _deviceDetails;

        public SoundQualitySelector(ICurrentStoreConfiguration storeConfiguration, IApplicationSettings applicationSettings, IClientSettings clientSettings, IDeviceDetails deviceDetails)
        {
            _storeConfiguration = storeConfiguration;
            _applicationSettings = applicationSettings;
            _clientSettings = clientSettings;
            _deviceDetails = deviceDetails;
        }

        /// <summary>
        /// The quality level allowed by the store configuration
        /// </summary>
        public SoundQuality DefaultQuality
        {
            get
            {
                if (!_storeConfiguration.IsHighQualityAudioEnabled)
                {
                    // When the store has no HQ audio, the client's low profile is used in place of
                    // a fixed low value.
                    return LowQuality;
                }

                return SoundQuality.High;
            }
        }

        /// <summary>
        /// Allows the request for a specified quality level whilst always ensuring an acceptable low quality level is requested (e.g. for mobile data restrictions)
        /// </summary>
        public SoundQuality RequestQuality(SoundQuality quality)
        {
            // low quality (any inclusion of low quality) implies the acceptance of low quality content should high quality not be available
            return quality | LowQuality;
        }

        /// <summary>
        /// To be used where a quality has been selected that may need to be adjusted given the current network conditions
        /// </summary>
        public SoundQuality SelectQuality(SoundQuality initialQuality)
        {
            // Only an exact High value is adjusted; a combined value such as High|Low passes
            // through unchanged.
            if (initialQuality == SoundQuality.High)
            {
                if (_deviceDetails.NetworkConnectionType == ConnectionType.Mobile && !_applicationSettings.UseHighQualityOverCellular)
                {
                    Logger.Debug(this, "Downgrading quality - network type is cellular and HQ audio option is disabled");
                    return LowQuality;
                }
                
                // The WAN connection type is tested against the Wi-Fi setting.
                if (_deviceDetails.NetworkConnectionType == ConnectionType.Wan && !_applicationSettings.UseHighQualityOverWiFi)
                {
                    Logger.Debug(this, "Downgrading quality - network type is WAN and HQ audio option is disabled");
                    return LowQuality;
                }
            }

            return initialQuality;
        }

        public SoundQuality LowQuality
        {
            get
            {
                return _clientSettings.LowQualityProfile;
            }
        }
    }
}
