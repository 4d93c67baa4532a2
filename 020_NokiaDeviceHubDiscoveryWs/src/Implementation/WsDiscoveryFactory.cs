/*
 * Wires the two WS discovery entry points to concrete implementations. One is a channel listener
 * that hears hello/bye announcements on the multicast group; the other is a periodic discoverer
 * that probes and fetches metadata.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Common.Implementation;
using System;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsDiscoveryFactory
    {
        public IChannelListener BuildWsChannelListener()
        {
            ILogger logger = new DebugLogger();
            // Joins the WS-Discovery multicast group on port 3702 for any source and hands each
            // received message to WsChannelMessageParser.
            IUdpAnySourceMulticastClient wsUdpClient = new DHUdpAnySourceMulticastClient(DiscoverySettings.GroupAddress(WsConstants.WS_UDP_MULTICAST_IP), DiscoverySettings.Port(WsConstants.WS_UDP_MULTICAST_PORT));

            return new ChannelListener(logger, wsUdpClient, new WsChannelMessageParser(new WsMessageParser(logger)), "Ws", DiscoveryCommonConstants.MAX_RECEIVE_BUFFER_SIZE);
        }

        public IDiscoverer BuildDiscoverer(Guid clientGuid)
        {
            return BuildDiscoverer(new DebugLogger(), new SocketBuilder(), clientGuid);
        }

        public IDiscoverer BuildDiscoverer(ILogger logger, ISocketBuilder socketBuilder, Guid clientGuid)
        {
            // This socket serves only until the first Discover call. That call replaces it with
            // one from the discoverer's own new SocketBuilder, not the one passed in here.
            var udpClient = new UdpClient(socketBuilder.GetUdpSocket(), new DHTimer(), new byte[DiscoveryCommonConstants.MAX_RECEIVE_BUFFER_SIZE]);
            udpClient.MaxWaitTime = WsConstants.WS_MAX_WAIT_TIME;
            udpClient.UnicastPort = WsConstants.WS_UDP_UNICASTPORT;


            var webClient = new DHWebClient(new System.Net.WebClient(), new DHTimer(), DiscoveryCommonConstants.WEBCLIENT_TIMEOUT);
            // The client GUID becomes the deviceId string that WsDiscoverer puts into every
            // metadata request message.
            return new WsDiscoverer
                (logger, udpClient, webClient,
                    new SocketAsyncEventArgsFactory(), new SocketBuilder(),
                    new WsMessageBuilder(), new WsMessageParser(logger),
                    new WsDeviceBuilder(new Hasher()), new GuidGenerator(), clientGuid.ToString());
        }
    }
}
