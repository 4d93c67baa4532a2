/*
 * Contract that removes and updates Bluetooth-only devices within a DeviceList.
 */
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface INearbyBluetoothTracker
    {
        void RemoveAndUpdateBluetoothOnlyDevices(DeviceList list);
    }
}
