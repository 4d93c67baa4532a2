namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPConstants
    {
        public const string UPNP_DISCOVERER_NAME = "UPnP discovery";
        public const string UPNP_UDP_MULTICAST_IP = "239.255.255.250";
        public const int UPNP_UDP_MULTICAST_PORT = 1900;
        public const int UPNP_UDP_UNICASTPORT = 41930;
        public const string UPNP_SEARCH_TERM = "upnp:rootdevice";
        public const int UPNP_MX_SECONDS = 1;
        public const int UPNP_MAX_WAIT_TIME = 2000; // Amount of time to wait for responses before firing completed
    }
}
