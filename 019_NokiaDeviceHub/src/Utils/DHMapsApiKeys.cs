namespace Nokia.DeviceHub.Utils
{
    /// <summary>
    /// How to get an APPLICATION_ID and AUTHENTICATION_TOKEN:
    /// https://developer.here.com/develop/mobile-sdks
    /// </summary>
    public class DHMapsApiKeys
    {
        /// <summary>
        /// Placeholders that must be replaced with real map credentials before map features can
        /// authenticate.
        /// </summary>
        public const string APPLICATION_ID = "YOUR_APPLICATION_ID";
        public const string AUTHENTICATON_TOKEN = "YOUR_AUTHENTICATION_TOKEN";
    }
}
