/*
 * Contract for parsing text input into a UPnPDevice, reporting success by return value.
 */
using Nokia.DeviceHub.Discovery.UPnP.Implementation;

namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IUPnPDeviceParser
    {
        bool TryParse(string input, out UPnPDevice device);
    }
}
