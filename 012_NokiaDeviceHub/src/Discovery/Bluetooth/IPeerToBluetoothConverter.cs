using System;
using System.Collections.Generic;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    /// <summary>
    /// Returns one device per peer, in input order. PeerToBluetoothConverter returns an empty list
    /// for null or empty input.
    /// </summary>
    public interface IPeerToBluetoothConverter
    {
        /// <summary>
        /// Converts a list of bluetooth peers to list of Bluetooth devices, enriched with registry properties.
        /// </summary>
        /// <returns>List of Bluetooth devices of type BluetoothDevice.</returns>
        /// <param name="peers">List of Peers of type IPeerInformation.</param>
        List<BluetoothDevice> Convert(IReadOnlyList<IPeerInformation> peers);
    }
}
