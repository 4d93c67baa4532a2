/*
 * Builds an SSDP M-SEARCH discovery request and wraps its text in a UdpMessage.
 */
using Nokia.DeviceHub.Discovery.Common.Implementation;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPMessageBuilder : IUPnPMessageBuilder
    {
        public UdpMessage GetMSearchMessage(string searchTerm, int waitTime)
        {
            // MX carries waitTime as the most seconds a device may wait before replying, and ST
            // carries the search target. The closing empty line ends the header block.
            string message = "M-SEARCH * HTTP/1.1\r\n"
                + "HOST: 239.255.255.250:1900\r\n"
                + "MAN: \"ssdp:discover\"\r\n"
                + "MX: "
                + waitTime.ToString()
                + "\r\n"
                + "ST: "
                + searchTerm
                + "\r\n"
                + "USER-AGENT: WinCE/8.0.10211.0 UPnP/1.1 NUPnP/0.1\r\n"
                + "\r\n";
            return new UdpMessage() { Content = message };
        }
    }
}
