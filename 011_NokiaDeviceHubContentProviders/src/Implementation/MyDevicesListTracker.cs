namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Models.Implementation;

    /// <summary>
    /// MyDevicesListTracker tracks the devices groups in My Devices list.
    /// Devices that are not discovered anymore during a certain period are marked as unavailable.
    /// MyDevicesListTracker deducts if a device is not available and updates its state.
    /// </summary>
    public class MyDevicesListTracker : DiscoveryTracker
    {
        public MyDevicesListTracker(ILogger inLogger, ISmartDispatcher inDispatcher, int inKeyAmount, DeviceList inDevices)
            : base(inLogger, inDispatcher, inKeyAmount)
        {
            this.trackedDevices = inDevices;
        }

        /// <summary>
        /// Runs under the list's SyncRoot lock. It only ever marks devices Unavailable; nothing
        /// here marks them available again.
        /// </summary>
        protected override void UpdateInUIThread()
        {
            lock (this.trackedDevices.SyncRoot)
            {
                foreach (var device in this.trackedDevices)
                {
                    // Check if Bluetooth is active, this prevents marking connected devices unavailable
                    if (device.LastSeenDiscoveryIndex < MinimumSeenIndex && ! device.IsNFCOnlyDevice() && ! IsActiveBluetoothDevice(device) &&
                        device.Status != AvailabilityStatusType.Unavailable)
                    {
                        Tracer.Trace("Setting device " + device.FriendlyName + " not available");
                        device.Status = AvailabilityStatusType.Unavailable;
                    }
                }
            }
        }

        /// <summary>
        /// Active means Stable, Transferable or Degraded. A device without a Bluetooth capability
        /// counts as inactive.
        /// </summary>
        private bool IsActiveBluetoothDevice(IDevice device)
        {
            GearAccessory accessory = new GearAccessory(device);

            if (accessory.BluetoothCapability != null)
            {
                if (
                    accessory.BluetoothCapability.Status == AvailabilityStatusType.Stable ||
                    accessory.BluetoothCapability.Status == AvailabilityStatusType.Transferable ||
                    accessory.BluetoothCapability.Status == AvailabilityStatusType.Degraded)
                {
                    return true;
                }
            }

            return false;
        }

        #region Private members
        private DeviceList trackedDevices;
        #endregion
    }
}
