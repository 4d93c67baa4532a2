using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Common.Implementation;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Builds the UPnP discoverer and the SSDP announcement listener (as WsDiscoveryFactory does for WS).
    /// </summary>
    public class UPnPDiscoveryFactory
    {
        public IChannelListener BuildUPnPChannelListener()
        {
            ILogger logger = new DebugLogger();
            IUdpAnySourceMulticastClient upnpUdpClient = new DHUdpAnySourceMulticastClient(
                DiscoverySettings.GroupAddress(UPnPConstants.UPNP_UDP_MULTICAST_IP),
                DiscoverySettings.Port(UPnPConstants.UPNP_UDP_MULTICAST_PORT));
            return new ChannelListener(logger, upnpUdpClient, new UPnPChannelMessageParser(), "UPnP", DiscoveryCommonConstants.MAX_RECEIVE_BUFFER_SIZE);
        }

        public IDiscoverer BuildDiscoverer()
        {
            return BuildDiscoverer(new DebugLogger(), new SocketBuilder());
        }

        public IDiscoverer BuildDiscoverer(ILogger logger, ISocketBuilder socketBuilder)
        {
            var udpClient = new UdpClient(socketBuilder.GetUdpSocket(), new DHTimer(), new byte[DiscoveryCommonConstants.MAX_RECEIVE_BUFFER_SIZE]);
            udpClient.MaxWaitTime = UPnPConstants.UPNP_MAX_WAIT_TIME;
            udpClient.UnicastPort = UPnPConstants.UPNP_UDP_UNICASTPORT;
            var webClient = new DHWebClient(new System.Net.WebClient(), new DHTimer(), DiscoveryCommonConstants.WEBCLIENT_TIMEOUT);
            return new UPnPDiscoverer(logger, udpClient, webClient,
                new SocketAsyncEventArgsFactory(), socketBuilder,
                new UPnPMessageBuilder(), new UPnPMSearchResponseParser(),
                new UPnPDeviceParser(), new UPnPDeviceBuilder(new Hasher(), new UPnPDeviceTypeDetector()),
                new UPnPDownloadControl());
        }
    }
}
