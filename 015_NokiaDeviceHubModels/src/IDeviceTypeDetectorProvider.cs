/*
 * Supplies a type detector for one Bluetooth LE device and its MAC address string.
 */
using Windows.Devices.Bluetooth;

namespace Nokia.DeviceHub.Models
{
    public interface IDeviceTypeDetectorProvider
    {
        IDeviceTypeDetector GetBLEDeviceDetector(BluetoothLEDevice device, string macaddress);
    }
}
