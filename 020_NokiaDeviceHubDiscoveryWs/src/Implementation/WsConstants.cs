namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsConstants
    {
        public const string WS_DEVICE_QUERY_TYPE = "wsdp:Device";
        public const string WS_DISCOVERER_NAME = "Ws discovery";

        public const string WS_HTTP_METHOD = "POST";
        public const string WS_HTTP_CONTENT_TYPE = "application/soap+xml";

        public const int WS_UDP_MULTICAST_PORT = 3702;
        public const int WS_UDP_UNICASTPORT = 41929;

        public const string WS_UDP_MULTICAST_IP = "239.255.255.250";

        /// <summary>
        /// This is only the factory's default, because Discover overwrites the wait with its
        /// duration argument.
        /// </summary>
        public const int WS_MAX_WAIT_TIME = 1000; // Amount of time to wait for responses before firing completed

    }
}
