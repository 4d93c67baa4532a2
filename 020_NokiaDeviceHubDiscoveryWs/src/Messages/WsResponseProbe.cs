/*
 * One ProbeMatch entry from a probe reply: endpoint address, advertised types, transport addresses
 * and metadata version, each kept as raw text.
 */
namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public class WsResponseProbe
    {
        public string EndpointTypes
        {
            set;get;
        }

        public string XAddress
        {
            set;
            get;
        }

        public string MetadataVersion
        {
            set;
            get;
        }

        public string EndpointReferenceAddress
        {
            set;
            get;
        }
    }
}
