using System;
using System.Collections.Generic;
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    /// <summary>
    /// Utility to convert Bluetooth peers to BluetoothDevices.
    /// </summary>
    public class PeerToBluetoothConverter : IPeerToBluetoothConverter
    {
        /// <summary>
        /// Used only when Convert receives a non-empty list.
        /// </summary>
        private IBluetoothRegistry bluetoothRegistry;
        public PeerToBluetoothConverter(IBluetoothRegistry inRegistryHelper)
        {
            bluetoothRegistry = inRegistryHelper;
        }
        /// <summary>
        /// Converts a list of bluetooth peers to list of Bluetooth devices, enriched with registry properties.
        /// </summary>
        /// <returns>List of Bluetooth devices of type BluetoothDevice.</returns>
        /// <param name="peers">List of Peers of type IPeerInformation.</param>
        public List<BluetoothDevice> Convert(IReadOnlyList<IPeerInformation> peers)
        {
            var result = new List<BluetoothDevice>();

            // Null or empty input returns an empty list, never null, so callers need no null
            // check.
            if (peers != null && peers.Count > 0)
            {
                for (int i = 0; i < peers.Count; ++i)
                {
                    var device = new BluetoothDevice
                    {
                        DeviceType = peers[i].Type,
                        DisplayName = peers[i].FriendlyName,
                        MacAddress = peers[i].MacAddress
                    };
                    // The three registry updates change the record in place before it is added, so
                    // every returned device is already enriched.
                    bluetoothRegistry.UpdateClassOfDevice(device);
                    bluetoothRegistry.UpdateAccessoryType(device);
                    bluetoothRegistry.UpdateAvailabilityStatus(device);
                    result.Add(device);
                }
            }
            return result;
        }
    }
}
