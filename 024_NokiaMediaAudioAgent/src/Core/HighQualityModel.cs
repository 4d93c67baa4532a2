using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Utilities.Network;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Decides from the stored audio quality settings (written by the app's audio settings) and the current
    /// connection whether a track is fetched in high quality.
    /// </summary>
    public class HighQualityModel : IHighQualityModel
    {
        public IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

        public IRadioDataRepository RadioDataRepository { get; set; }

        public ISerialiser Serialiser { get; set; }

        /// <summary>
        /// High quality needs the entitlement (AllowHighQuality), no pending downgrade, and the user's choice for the
        /// connection in use: Wi-Fi or cellular. Store previews always play in normal quality.
        /// </summary>
        public bool ShouldUseHighQuality(RadioPlaybackMode playbackMode)
        {
            if (playbackMode == RadioPlaybackMode.Preview || playbackMode == RadioPlaybackMode.FullLengthClip)
            {
                return false;
            }

            var settings = this.RadioDataRepository.FetchHighQualityAudioData();
            if (settings == null || settings.AllowHighQuality != true || settings.DowngradeQuality)
            {
                return false;
            }

            switch (this.DeviceNetworkInformation.NetworkConnectionType)
            {
                case NetworkConnectionType.Wifi:
                    return settings.AllowOverWifi;
                case NetworkConnectionType.Cellular:
                    return settings.AllowOverCellular;
                default:
                    // Offline stations already on the device keep the quality chosen for Wi-Fi.
                    return playbackMode == RadioPlaybackMode.Offline && settings.AllowOverWifi;
            }
        }
    }
}
