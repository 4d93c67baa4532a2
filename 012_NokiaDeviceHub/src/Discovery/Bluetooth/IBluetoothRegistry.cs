using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    /// <summary>
    /// Interface for helper for accessing bluetooth related registry.
    /// </summary>
    public interface IBluetoothRegistry
    {
        /// <summary>
        /// Updates the class of device.
        /// </summary>
        /// <param name='device'>
        /// A Bluetooth device.
        /// </param>
        void UpdateClassOfDevice(BluetoothDevice device);

        /// <summary>
        /// Updates the type of the accessory.
        /// </summary>
        /// <param name="device">Device.</param>
        void UpdateAccessoryType(BluetoothDevice device);

        /// <summary>
        /// Updates the Availability Status.
        /// </summary>
        /// <param name="device">Device.</param>
        void UpdateAvailabilityStatus(BluetoothDevice device);
    }
}
