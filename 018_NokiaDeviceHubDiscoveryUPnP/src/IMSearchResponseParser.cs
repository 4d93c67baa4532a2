/*
 * Contract for parsing raw M-SEARCH reply text, reporting success through the return value.
 */
using Nokia.DeviceHub.Discovery.UPnP.Implementation;

namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IMSearchResponseParser
    {
        bool TryParse(string inMSearchResponse, out IMSearchResponse response);
    }
}
