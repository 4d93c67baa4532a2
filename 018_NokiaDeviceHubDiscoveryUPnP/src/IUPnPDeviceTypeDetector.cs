/*
 * Contract for choosing the DeviceType that a parsed UPnPDevice maps to.
 */
using Nokia.DeviceHub.Discovery.UPnP.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IUPnPDeviceTypeDetector
    {
        DeviceType DetectDeviceType(UPnPDevice device);
    }
}
