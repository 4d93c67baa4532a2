/*
 * Contract for opening the page that belongs to a given device.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public interface IDevicePageLauncher
    {
        void LaunchPageFor(IDevice device);
    }
}
