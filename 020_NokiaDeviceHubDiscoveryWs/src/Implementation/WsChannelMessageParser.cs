/*
 * Turns a raw multicast announcement into a ChannelMessage for the channel listener. The injected
 * IWsMessageParser decodes the text, and only hello and bye messages pass their endpoint reference
 * through, as Present or NotPresent.
 */
using Nokia.DeviceHub.Models;

using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Discovery.Ws.Messages;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsChannelMessageParser : IChannelMessageParser
    {
        private IWsMessageParser parser;

        public WsChannelMessageParser(IWsMessageParser inParser)
        {
            parser = inParser;
        }

        public ChannelMessage Parse(string message)
        {
            var parsedMessage = parser.Parse(message);

            // A null parse result fails both type tests. Like any other message kind, it falls
            // through to the empty NotPresent result below.
            if (parsedMessage is WsHelloMessage || parsedMessage is WsByeMessage)
            {
                var msgStatus = parsedMessage.DeviceAvailable ?
                    AvailabilityStatusType.Present :  AvailabilityStatusType.NotPresent;

                return new ChannelMessage
                {
                    EndPointReference = parsedMessage.EndPointReference,
                    Status = msgStatus,
                };
            }

            return new ChannelMessage
            {
                EndPointReference = string.Empty,
                Status = AvailabilityStatusType.NotPresent,
            };
        }
    }
}
