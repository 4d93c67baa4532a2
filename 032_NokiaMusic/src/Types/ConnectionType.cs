namespace Nokia.Music.Types
{
    public enum ConnectionType
    {
        /// <summary>
        /// Unknown (0) means not determined, while None (1) means no connection.
        /// </summary>
        Unknown = 0,
        None = 1,
        Cellular = 2,
        WAN = 3,
        // Members the callers name that this enum lacked, added after the existing ones.
        Wifi = 4,
        Mobile = Cellular,
        NoNetwork = None,
        Wan = WAN,
        WiFi = Wifi,
        // Members the callers name that this enum lacked, added after the existing ones.
        NotConnected = None,
    }
}
