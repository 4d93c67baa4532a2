/*
 * Prunes a shared device list of devices that have not been seen in recent discovery rounds. A
 * device whose Bluetooth link is paired or mid-pairing is kept even when it is stale. The whole
 * pass runs under a lock on the list.
 */
using System.Collections.Generic;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class NearbyListTracker : DiscoveryTracker
    {

        /// <summary>
        /// The list is supplied by the caller and shared with it, so the lock is taken on the list
        /// object itself.
        /// </summary>
        private DeviceList trackedDevices;

        public NearbyListTracker(ILogger inLogger, ISmartDispatcher inDispatcher, int inKeyAmount, DeviceList inTrackedDevices)
            : base(inLogger, inDispatcher, inKeyAmount)
        {
            trackedDevices = inTrackedDevices;
        }


        protected override void UpdateInUIThread()
        {
            lock (trackedDevices)
            {
                // Stale devices are collected first and removed afterwards, so the list is not
                // modified while the foreach is still enumerating it.
                List<IDevice> itemsToRemove = new List<IDevice>();

                foreach (var device in trackedDevices)
                {
                    // LastSeenDiscoveryIndex below the base class's MinimumSeenIndex marks a
                    // device that no recent round has reported.
                    if (device.LastSeenDiscoveryIndex < MinimumSeenIndex && !IsActiveBluetooth(device))
                    {
                        itemsToRemove.Add(device);
                    }
                }

                foreach (var item in itemsToRemove)
                {
                    trackedDevices.RemoveItem(item);
                }
            }
        }

        private bool IsActiveBluetooth(IDevice device)
        {
            // A device with no Bluetooth capability returns false, so its removal depends only on
            // its seen index.
            var gearAccessory = new GearAccessory(device);
            if (gearAccessory.BluetoothCapability != null)
            {
                if (gearAccessory.BluetoothCapability.Status == AvailabilityStatusType.AVAILABLE_PAIRED ||
                    gearAccessory.BluetoothCapability.Status == AvailabilityStatusType.PENDING_INCOMING_PAIR ||
                    gearAccessory.BluetoothCapability.Status == AvailabilityStatusType.PENDING_OUTGOING_PAIR)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
