/*
 * Contract for resetting a device using a tile helper and for updating its reset status.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IDeviceResetter
    {
        void ResetDevice(IDevice device, IUpdateTileHelper updateTileHelper);

        void UpdateResetStatus(IDevice device);
    }
}
