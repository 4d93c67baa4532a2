/*
 * Contract for converting a discovered WS device into the generic device model.
 */
using Nokia.DeviceHub.Discovery.Ws.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Ws
{
    public interface IWsDeviceBuilder
    {
        IDevice BuildGenericDevice(WsDevice webServicesDevice);
    }
}
