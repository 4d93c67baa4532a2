/*
 * Contract for turning a parsed UPnPDevice into the program's general IDevice model.
 */
using Nokia.DeviceHub.Discovery.UPnP.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IUPnPDeviceBuilder
    {
        IDevice BuildGenericDevice(UPnPDevice device);
    }
}
