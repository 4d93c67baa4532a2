using System;
using System.IO;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Maps SSDP NOTIFY announcements to presence: ssdp:alive gives Present, ssdp:byebye NotPresent,
    /// both for the device named by the UDN part of the USN header. Anything else names no device.
    /// </summary>
    public class UPnPChannelMessageParser : IChannelMessageParser
    {
        public ChannelMessage Parse(string message)
        {
            string nts = null;
            string usn = null;
            var reader = new StringReader(message ?? string.Empty);
            string line = reader.ReadLine();
            if (line != null && line.StartsWith("NOTIFY", StringComparison.OrdinalIgnoreCase))
            {
                while ((line = reader.ReadLine()) != null && line.Length > 0)
                {
                    int colon = line.IndexOf(':');
                    if (colon <= 0)
                    {
                        continue;
                    }
                    string field = line.Substring(0, colon).Trim().ToLowerInvariant();
                    string value = line.Substring(colon + 1).Trim();
                    if (field == "nts") nts = value;
                    else if (field == "usn") usn = value;
                }
            }
            if (usn != null && (nts == "ssdp:alive" || nts == "ssdp:byebye"))
            {
                int sep = usn.IndexOf("::", StringComparison.Ordinal);
                return new ChannelMessage
                {
                    EndPointReference = sep > 0 ? usn.Substring(0, sep) : usn,
                    Status = nts == "ssdp:alive" ? AvailabilityStatusType.Present : AvailabilityStatusType.NotPresent,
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
