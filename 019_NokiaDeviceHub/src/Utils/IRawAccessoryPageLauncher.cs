/*
 * Contract for opening an accessory page from a Bluetooth address and a device-type string.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public interface IRawAccessoryPageLauncher
    {
        void LaunchAccessory(string bluetoothAddress, string devicetype);
    }
}
