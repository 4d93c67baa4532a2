/*
 * Contract for producing WS-Discovery probe and WS-Transfer metadata request envelopes as SOAP
 * strings.
 */
using System.Linq;

namespace Nokia.DeviceHub.Discovery.Ws
{
    public interface IWsMessageBuilder
    {
        string GetMetadataMessage(string to, string id, string from);

        string GetPrinterProbeMessage(string messageId);

        string GetProbeMessage(string id, string types);
    }
}
