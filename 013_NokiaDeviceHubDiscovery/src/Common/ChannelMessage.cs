/*
 * Parsed channel message: the endpoint it names and that endpoint's availability status.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class ChannelMessage
    {
        public string EndPointReference { get; set; }

        public AvailabilityStatusType Status { get; set; }
    }
}
