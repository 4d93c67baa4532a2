/*
 * WS-Addressing header values copied from a SOAP reply; the parser stores an empty string for each
 * absent element.
 */
using System;

namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public class WsResponseHeader
    {
        public string MessageId
        {
            set;
            get;
        }

        public string RelatesTo
        {
            set;
            get;
        }

        public string Action
        {
            set;
            get;
        }

        public string To
        {
            set;
            get;
        }
    }
}
