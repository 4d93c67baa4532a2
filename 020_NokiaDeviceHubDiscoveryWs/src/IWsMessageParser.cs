/*
 * Contract for parsing SOAP reply text into probe, metadata, or generic discovery message objects.
 */
using Nokia.DeviceHub.Discovery.Ws.Messages;

namespace Nokia.DeviceHub.Discovery.Ws
{
    public interface IWsMessageParser
    {
        WsMetadataResponse ParseGetMetadataResponse(string responseStr);

        WsProbeResponse ParseProbeResponse(string responseStr);

        WsMessage Parse(string responseStr);
    }
}
