/*
 * Builds IDevice instances from a BluetoothDevice, a ServiceDevice, or a bare MAC address plus
 * availability.
 */
using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service; 

namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    public interface IBluetoothDeviceBuilder
    {
        IDevice BuildGenericDevice(BluetoothDevice device);

        IDevice BuildUpdatedBLEDeviceChars(ServiceDevice device);

        /// <summary>
        /// Omitting name passes an empty string.
        /// </summary>
        IDevice BuildGenericBLEDevice(string macAddress, AvailabilityStatusType availability, string name = "");
    }
}
