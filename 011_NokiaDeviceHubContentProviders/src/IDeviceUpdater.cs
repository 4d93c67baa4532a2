/*
 * Contract that updates the devices with a given device, reporting whether it was already listed
 * or new. It also exposes a DeviceCombined event.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using Nokia.DeviceHub.Models;

    public interface IDeviceUpdater
    {
        event DeviceCombinedEventHandler DeviceCombined;

        UpdateDeviceResult UpdateDevices(IDevice device);
    }

    public enum UpdateDeviceResult
    {
        DeviceIsAlreadyListed,
        DeviceIsNew
    }
}
