using System.Threading.Tasks;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    /// <summary>
    /// Discovered and lost devices are handled in one call, so additions and deletions are applied
    /// in the same sync.
    /// </summary>
    public interface IBluetoothDeviceSync
    {
        /// <summary>
        /// Updates the registry with newly found devices and deletes entries for lost devices.
        /// </summary>
        /// <returns>Task updating registry with discovered and deleted devices.</returns>
        /// <param name="inputDevices">List of discovered devices.</param>
        /// <param name="deletedDevices">List of devices that are lost.</param>
        Task<bool> SyncBluetoothDevices(DeviceList inputDevices, DeviceList deletedDevices);
    }
}
