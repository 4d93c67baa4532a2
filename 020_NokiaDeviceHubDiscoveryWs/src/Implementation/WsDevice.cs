/*
 * Collects what is learned about one responding device across discovery steps: its UDP source
 * endpoint, the parsed probe response and later the metadata response. It also derives a short
 * type name from the first probe.
 */
using System.Net;

using Nokia.DeviceHub.Discovery.Ws.Messages;

using System.Linq;

namespace Nokia.DeviceHub.Discovery.Ws.Implementation
{
    public class WsDevice
    {
        public IPEndPoint DeviceIPEndPoint { get; set; }
        public WsProbeResponse DeviceProbeResponse { get; set; }
        public WsMetadataResponse DeviceMetadataResponse { get; set; }

        public string Error { get; set; }

        public string Type
        {
            get
            {
                if (DeviceProbeResponse != null && DeviceProbeResponse.Probes.Count > 0)
                {
                    return GetDeviceType(DeviceProbeResponse.Probes.First().EndpointTypes);
                }

                return "unknown";
            }
        }

        private string GetDeviceType(string typeStr)
        {
            string searchForStr = "pub:";

            // Takes the text after the first "pub:". For "x pub:Light", IndexOf gives 2, startPos
            // is 6 and the result is "Light".
            int startPos = typeStr.IndexOf(searchForStr) + searchForStr.Length;

            return typeStr.Substring(startPos);
        }
    }
}
