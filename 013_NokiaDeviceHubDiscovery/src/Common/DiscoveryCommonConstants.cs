namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// Discovery common constants
    /// </summary>
    public class DiscoveryCommonConstants
    {
        /// <summary>
        /// In milliseconds; used as the web request timeout.
        /// </summary>
        public const int WEBCLIENT_TIMEOUT = 30000; // 30 secs
        /// <summary>
        /// Size in bytes.
        /// </summary>
        public const int MAX_RECEIVE_BUFFER_SIZE = 8000;
    }
}
