/*
 * Probe reply holding one WsResponseProbe per ProbeMatch found; Probes starts as an empty list.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public class WsProbeResponse : WsResponse
    {
        public WsProbeResponse()
            : base()
        {
            Probes = new List<WsResponseProbe>();
        }

        public List<WsResponseProbe> Probes
        {
            set;
            get;
        }
    }
}
