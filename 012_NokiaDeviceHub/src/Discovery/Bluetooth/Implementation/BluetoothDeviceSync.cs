/*
 * Synchronises a shared DeviceList with the Bluetooth peers found right now. SyncBluetoothDevices
 * checks that Bluetooth is on, fetches and converts the peer list, then runs a removal pass and an
 * addition pass over that one snapshot. The removal pass drops capabilities whose MAC address is
 * no longer seen. Devices that lose every capability move to the deleted list and their tiles are
 * deleted. The addition pass renames devices already known by endpoint reference and builds
 * entries for the rest. Both passes lock the list's SyncRoot, so other code touching the list
 * should lock the same object.
 */
#define TRACE
namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    using Nokia.DeviceHub.Common;
    using Models;
    using Models.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Utils;

    /// <summary>
    /// Provides capability to discover different available Bluetooth devices in the vicinity
    /// </summary>
    public class BluetoothDeviceSync : IBluetoothDeviceSync
    {
        /// <summary>
        /// Member Variables
        /// </summary>
        private IPeerFinder peerFinder;
        private IPeerToBluetoothConverter peerToBluetoothConverter;
        private IBluetoothDeviceBuilder deviceBuilder;
        private ShellTileManager shellTileManager;

        public BluetoothDeviceSync(IPeerFinder inPeerFinder,
            IPeerToBluetoothConverter inPeerToBluetoothConverter,
            IBluetoothDeviceBuilder inDeviceBuilder,
            ShellTileManager inShellTileMgr)
        {
            peerFinder = inPeerFinder;
            peerToBluetoothConverter = inPeerToBluetoothConverter;
            deviceBuilder = inDeviceBuilder;
            shellTileManager = inShellTileMgr;
        }

        /// <summary>
        /// This api will sync device list based on already discovered devices until now and current set of Bluetooth device list
        /// </summary>
        /// <param name="inputDevices">Device list syned till now</param>
        /// <returns>sync result</returns>
        public async Task<bool> SyncBluetoothDevices(DeviceList inputDevices, DeviceList deletedDevices)
        {
            Tracer.Trace("BluetoothDeviceSync.SyncBluetoothDevices Called");
            // When Bluetooth is off the method returns false before touching either list, so
            // inputDevices and deletedDevices stay unchanged.
            if (false == await peerFinder.IsBluetoothEnabled())
            {
                return false;
            }

            List<BluetoothDevice> rawBluetoothDevices;
            try
            {
                // The peers are converted once and the same list is passed to both passes, so
                // removal and addition agree on which devices are present.
                rawBluetoothDevices = peerToBluetoothConverter.Convert(await peerFinder.FindAllPeersAsync());
                SyncWithRemovedDevices(inputDevices, deletedDevices, rawBluetoothDevices);
                SyncWithAddedDevices(inputDevices, rawBluetoothDevices);
            }
            catch (InvalidOperationException ex)
            {
                // Only InvalidOperationException becomes false; if it is thrown after the removal
                // pass, that pass stays applied. Other exception types reach the caller.
                Tracer.Trace("Can't sync the device", TRACE_ZONE.ERROR);
                return false;
            }

            return true;                   
        }

        private void SyncWithRemovedDevices(DeviceList inputDevices, DeviceList deletedDevices, List<BluetoothDevice> peerDevices)
        {
            // Devices to delete are gathered here and removed only after the loop over
            // inputDevices ends, so the collection is not changed while it is being walked.
            List<IDevice> devicesToRemove = new List<IDevice>();
            lock (inputDevices.SyncRoot)
            {

                foreach (IDevice inputDevice in inputDevices)
                {

                    Tracer.Trace("SyncWithRemovedDevices" + inputDevice.FriendlyName);

                    List<ICapability> capabilitstToRemove = new List<ICapability>();
                    foreach (ICapability capability in inputDevice.Capabilities)
                    {
                        string macAddress;
                        // Only capabilities with a bt-device-mac-address property can be marked. A
                        // device holding any capability without it never has all capabilities
                        // marked, so the removal pass never deletes it.
                        if (capability.Properties.TryGetValue("bt-device-mac-address", out macAddress))
                        {
                            if (!peerDevices.Any(dev => dev.MacAddress == macAddress))
                            {
                                capabilitstToRemove.Add(capability);
                            }
                        }
                    }

                    // Example: a device with three capabilities, two of whose MAC addresses are no
                    // longer seen, loses those two and stays. If all three were unseen it is
                    // queued for deletion instead. A device with no capabilities also matches (0
                    // == 0) and is removed.
                    if (inputDevice.Capabilities.Count == capabilitstToRemove.Count)
                    {
                        Tracer.Trace("Device to be Delete" + inputDevice.FriendlyName);
                        devicesToRemove.Add(inputDevice);
                    }
                    else
                    {
                        foreach (ICapability cap in capabilitstToRemove)
                        {
                            Tracer.Trace("Capability to be deleted" + cap);
                            inputDevice.Capabilities.Remove(cap);
                        }
                    }
                }

                // Each removed device leaves inputDevices, is recorded in deletedDevices for the
                // caller, and has its tile deleted if one exists.
                foreach (IDevice d in devicesToRemove)
                {
                    Tracer.Trace("Device removed " + d.FriendlyName);
                    inputDevices.RemoveItem(d);
                    deletedDevices.Add(d);
                    shellTileManager.DeleteTileIfExistsFor(d);
                }
            }
        }

        private void SyncWithAddedDevices(DeviceList inputDevices, List<BluetoothDevice> peerDevices)
        {
            // Monitor locks are re-entrant for the same thread, so AddDevice taking this SyncRoot
            // again inside the loop does not block.
            lock (inputDevices.SyncRoot)
            {
                foreach (BluetoothDevice device in peerDevices)
                {
                    Tracer.Trace("SyncWithAddedDevices" + device.MacAddress);
                    // Existing devices are matched by endpoint reference, not MAC address; only
                    // the first match is updated.
                    var deviceToUpdate = inputDevices.Where(d => d.HasEndPointReference(device.EndpointReference)).FirstOrDefault();

                    if (deviceToUpdate != null)
                    {
                        Tracer.Trace("Device name changed " + deviceToUpdate.FriendlyName + " -> " + device.DisplayName);

                        // update nickname also if it is same as friendly name.
                        if (deviceToUpdate.FriendlyName == deviceToUpdate.Nickname)
                        {
                            deviceToUpdate.Nickname = device.DisplayName;
                        }

                        // The nickname check has to come before this assignment; afterwards
                        // FriendlyName already holds the new name and the comparison would no
                        // longer test the old one.
                        deviceToUpdate.FriendlyName = device.DisplayName;
                    }
                    else
                    {
                        // Unmatched peers whose DeviceMinorNumber is 4 are skipped; every other
                        // unmatched peer becomes a new device.
                        if (device.ClassOfDevice.DeviceMinorNumber != 4)
                        {
                            AddDevice(inputDevices, device);
                        }
                    }

                }
            }
        }

        private void AddDevice(DeviceList inputDevices, BluetoothDevice device)
        {
            // The builder turns the peer into an IDevice with its capabilities; the loop below
            // only writes traces.
            IDevice newDevice = deviceBuilder.BuildGenericDevice(device);
            Tracer.Trace("Added Generic device" + newDevice.FriendlyName);
            Tracer.Trace("Added Generic device type" + newDevice.GetType() + "Device type" + device.Type);
            foreach (var cap in newDevice.Capabilities)
            {
                Tracer.Trace("Generic Capability" + newDevice.Capabilities);
            }

            lock (inputDevices.SyncRoot)
            {
                inputDevices.Add(newDevice);
            }
        }
    }
}
