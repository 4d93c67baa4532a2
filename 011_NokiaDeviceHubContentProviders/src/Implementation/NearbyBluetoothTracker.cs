/*
 * Removes devices that are reachable only through Bluetooth from a shared DeviceList. While
 * holding the list's SyncRoot lock, it checks each device's Bluetooth capability. If that
 * capability is Stable or Degraded and no other capability is Stable, the device is removed.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System.Collections.Generic;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.ContentProviders;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Models.Implementation;

    public class NearbyBluetoothTracker : INearbyBluetoothTracker
    {
        public NearbyBluetoothTracker()
        {
        }

        public void RemoveAndUpdateBluetoothOnlyDevices(DeviceList list)
        {
            // One wrapper is reused for every device by reassigning its Device property, instead
            // of creating a new wrapper each time.
            GearAccessory accessory = new GearAccessory(null);
            // Removals are collected first and done after the scan, because removing items while
            // enumerating the same list would break the foreach.
            List<IDevice> toBeRemoved = new List<IDevice>();

            lock (list.SyncRoot)
            {
                foreach (var device in list)
                {
                    accessory.Device = device;

                    if (accessory.BluetoothCapability != null)
                    {
                        // A Transferable Bluetooth status does not count here, so those devices
                        // are kept.
                        if (accessory.BluetoothCapability.Status == AvailabilityStatusType.Stable ||
                            accessory.BluetoothCapability.Status == AvailabilityStatusType.Degraded)
                        {
                            if (!IsAnotherCapaAvailable(device.Capabilities, accessory.BluetoothCapability))
                            {
                                toBeRemoved.Add(device);
                            }
                        }
                    }
                }

                foreach (var device in toBeRemoved)
                {
                    list.RemoveItem(device);
                }
            }
        }

        private bool IsAnotherCapaAvailable(List<ICapability> capas, ICapability bluetoothCapa)
        {
            foreach (var capa in capas)
            {
                // The capability is excluded by reference, and only another Stable capability
                // saves the device. Degraded or Transferable ones do not.
                if (capa.Status == AvailabilityStatusType.Stable && capa != bluetoothCapa)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
