/*
 * Each call builds a new ChannelListener with its own DebugLogger and a 66000-byte receive buffer.
 * The caller supplies the multicast client, the parser and the identifier.
 */
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class FactoryDiscoveryCommon
    {
        public ChannelListener BuildChannelListener(IUdpAnySourceMulticastClient udpClient, IChannelMessageParser parser, string identifier)
        {
            ILogger logger = new DebugLogger();
            return new ChannelListener(logger, udpClient, parser, identifier,
                66000);
        }
    }
}
