/*
 * Models a parsed WS announcement. The subclass chosen fixes DeviceAvailable, true for hello and
 * false for bye, while the endpoint reference, receive time and header are shared.
 */
using System;

namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public class WsMessage
    {
        public WsMessage(DateTime timeStamp)
        {
            ReceivedAt = timeStamp;
        }

        /// <summary>
        /// Only subclass constructors set this, and a plain WsMessage keeps the default false.
        /// </summary>
        public bool DeviceAvailable { get; protected set; }
        public string EndPointReference { get; set; }
        public DateTime ReceivedAt { get; private set; }
        public WsResponseHeader Header { get; set; }
    }

    public class WsByeMessage : WsMessage
    {
        public WsByeMessage(DateTime timeStamp) : base(timeStamp)
        {
            DeviceAvailable = false;
        }
    }

    public class WsHelloMessage : WsMessage
    {
        public WsHelloMessage(DateTime timeStamp) : base(timeStamp)
        {
            DeviceAvailable = true;
        }
    }
}
