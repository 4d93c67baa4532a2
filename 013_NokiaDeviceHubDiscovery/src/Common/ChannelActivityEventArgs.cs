/*
 * Carries one channel notification to ChannelEvent subscribers: the endpoint reference and
 * availability status parsed from a datagram, plus the IP endpoint that sent it. All three values
 * are fixed at construction because the setters are private.
 */
using Nokia.DeviceHub.Models;
using System;
using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class ChannelActivityEventArgs : EventArgs
    {
        public ChannelActivityEventArgs(string endPointReference, AvailabilityStatusType endPointAvailability, IPEndPoint ipendPoint)
        {
            this.IPEndPoint = ipendPoint;
            this.EndPointReference = endPointReference;
            this.AvailabilityStatus = endPointAvailability;
        }

        public IPEndPoint IPEndPoint
        {
            get ;
            private set;
        }

        public string EndPointReference
        {
            get ;
            private set;
        }

        public AvailabilityStatusType AvailabilityStatus
        {
            get ;
            private set;
        }
    }
}
