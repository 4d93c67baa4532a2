using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    /// <summary>
    /// Device type detector interface.
    /// </summary>
    public interface IBluetoothDeviceTypeDetector
    {
        /// <summary>
        /// Detects the type of the device.
        /// </summary>
        /// <returns>Detected DeviceType.</returns>
        /// <param name="device">Device.</param>
        DeviceType DetectDeviceType(BluetoothDevice device);
    }
}
