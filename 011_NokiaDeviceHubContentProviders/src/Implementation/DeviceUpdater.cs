namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using System;
    using System.Collections.Generic;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using System.Linq;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models.DeviceProperties;
    using System.Reflection;

    /// <summary>
    /// This is an utility class that helps updating your devices from discovery.
    /// </summary>
    public class DeviceUpdater : IDeviceUpdater
    {
        /// <summary>
        /// My Device Type of DeviceList
        /// </summary>
        private enum DeviceListType
        {
            /// <summary>
            /// My listed devices.
            /// </summary>
            MyDevices,
            /// <summary>
            /// Not listed devices in nearby.
            /// </summary>
            NearbyDevices
        }

        /// <summary>
        /// The list of devices
        /// This is representing the data model of Device Hub. It is NOT what is stored on the file system!
        /// </summary>
        private DeviceList myDevices;

        /// <summary>
        /// The list of nearby.
        /// </summary>
        private DeviceList nearbyDevices;

        /// <summary>
        /// New device combine from update.
        /// </summary>
        private DeviceCombinedEventHandler deviceCombined;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUpdater"/> class.
        /// </summary>
        /// <param name="inMyDevices">List of My Devices</param>
        /// <param name="inNearbyDevices">List of Nearby</param>
        public DeviceUpdater(DeviceList inMyDevices, DeviceList inNearbyDevices)
        {
            this.myDevices = inMyDevices;
            this.nearbyDevices = inNearbyDevices;
        }

        /// <summary>
        /// New devices are combine from discovery.
        /// </summary>
        public event DeviceCombinedEventHandler DeviceCombined
        {
            // Lock-free add: retries until no other thread replaced the delegate between the read
            // and the CompareExchange, so concurrent subscriptions are never lost.
            add
            {
                DeviceCombinedEventHandler handler;
                DeviceCombinedEventHandler original = this.deviceCombined;
                do
                {
                    handler = original;
                    DeviceCombinedEventHandler update = (DeviceCombinedEventHandler)Delegate.Combine(handler, value);
                    original = System.Threading.Interlocked.CompareExchange<DeviceCombinedEventHandler>(ref this.deviceCombined, update, handler);
                }
                while (original != handler);
            }

            // Same compare-and-swap retry as add; removing a handler that was never added leaves
            // the delegate unchanged.
            remove
            {
                DeviceCombinedEventHandler handler;
                DeviceCombinedEventHandler original = this.deviceCombined;
                do
                {
                    handler = original;
                    DeviceCombinedEventHandler update = (DeviceCombinedEventHandler)Delegate.Remove(handler, value);
                    original = System.Threading.Interlocked.CompareExchange<DeviceCombinedEventHandler>(ref this.deviceCombined, update, handler);
                }
                while (original != handler);
            }
        }

        /// <summary>
        /// Update new device for the nearby and my device list.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>Update result</returns>       
        public UpdateDeviceResult UpdateDevices(IDevice device)
        {
            // Only the fallback branch can change this; discovery and details updates always
            // report the device as already listed.
            UpdateDeviceResult result = UpdateDeviceResult.DeviceIsAlreadyListed;

            if (device.UpdateType == DeviceUpdateType.Discovery)
            {
                // A discovery report for a device in My Devices refreshes it and also makes sure
                // it shows in Nearby.
                IDevice knownDev = this.GetDevice(device, DeviceListType.MyDevices);
                if (knownDev != null)
                {
                    this.UpdateBLEDevice(knownDev, device);
                    IDevice nearbyDevice = this.GetDevice(device, DeviceListType.NearbyDevices);
                    if (nearbyDevice == null)
                    {
                        this.AddDevice(knownDev, DeviceListType.NearbyDevices);
                    }
                    else if (nearbyDevice != knownDev)
                    {
                        // Nearby still holds the object My Devices had before it was reloaded.
                        lock (this.nearbyDevices.SyncRoot) { this.nearbyDevices[this.nearbyDevices.IndexOf(nearbyDevice)] = knownDev; }
                    }
                }
                else
                {
                    knownDev = this.GetDevice(device, DeviceListType.NearbyDevices);
                    if (knownDev != null)
                    {
                        this.UpdateBLEDevice(knownDev, device);
                    }
                    else
                    {
                        this.AddDevice(device, DeviceListType.NearbyDevices);
                    }
                }
            }
            else if (device.UpdateType == DeviceUpdateType.AvailabilityOfExisting)
            {
                // Capabilities.FirstOrDefault() is null when the device has no capabilities, and
                // this line then throws before the availability update runs.
                Tracer.Trace(">>UpdateDevices.Availability " + device.Capabilities.FirstOrDefault().EndPointReference + " is " + device.Status, TRACE_ZONE.INFORMATION);
                if (!this.UpdateAvailabilityInNearbyAndMyDevices(device))
                {
                    Tracer.Trace("availability update: device not listed", TRACE_ZONE.INFORMATION);
                }
            }
            else
            {
                // Any other update type only attempts a merge or add when the device matched
                // nothing by endpoint reference.
                if (!this.UpdateAvailabilityInNearbyAndMyDevices(device))
                {
                    result = this.TryToAddNewDevice(device);
                }
            }

            return result;
        }

        /// <summary>
        /// Updates the availability of a device that is already listed in My Devices or Nearby.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>True if the device was listed</returns>
        private bool UpdateAvailabilityInNearbyAndMyDevices(IDevice device)
        {
            // My Devices is searched first, so a device listed in both lists is updated as a known
            // device and never through the Nearby path.
            IDevice knownDev = this.GetDevice(device, DeviceListType.MyDevices);
            if (knownDev != null)
            {
                this.UpdateKnownDevice(knownDev, device);
            }
            else
            {
                knownDev = this.GetDevice(device, DeviceListType.NearbyDevices);
                if (knownDev != null)
                {
                    // A Nearby device only gets its discovery index refreshed, and is promoted to
                    // My Devices when it is paired over Bluetooth.
                    this.UpdateIndex(knownDev, device);
                    this.AddPairedBluetoothDeviceToMyDevices(knownDev, device.Status);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates an existing known device (bonded device and file transfer enabled).
        /// If it is available it will be added to nearby
        /// </summary>
        /// <param name="known">The known device.</param>
        /// <param name="newDevice">New Device</param>
        private void UpdateKnownDevice(IDevice known, IDevice newDevice)
        {
            this.UpdateIndex(known, newDevice);

            // Only a reported availability puts the known device into Nearby; NotAvailable and
            // NotDefined leave Nearby untouched, and nothing is removed from it here.
            if (newDevice.Status != AvailabilityStatusType.NotAvailable &&
                newDevice.Status != AvailabilityStatusType.NotDefined)
            {
				this.AddDevice(known, DeviceListType.NearbyDevices);
            }
        }

        /// <summary>
        /// Updates an existing known device (bluetooth LE device)
        /// </summary>
        /// <param name="known">The known device.</param>
        /// <param name="newDevice">New Device</param>
        private void UpdateBLEDevice(IDevice known, IDevice newDevice)
        {
            Tracer.Trace(">>UpdateBLEDevice, Name=" + known.FriendlyName + " " + known.Type, TRACE_ZONE.INFORMATION);
            
            ICapability capaKnown = null;
            // Only the first BLE or Bluetooth capability of the known device is updated; without
            // one, the report is ignored.
            capaKnown = (from c in known.Capabilities
                         where c.GetCapabilityType() == CapabilityType.BLE ||
                               c.GetCapabilityType() == CapabilityType.Bluetooth
                         select c).FirstOrDefault();

            if (capaKnown == null)
            {
                return;
            }

            // The key is overwritten only if already present; a capability lacking it does not
            // gain it.
            if (capaKnown.Properties.ContainsKey("connection-type"))
            {
                capaKnown.Properties["connection-type"] = "ble";
            }

            ICapability capaNew = newDevice.Capabilities.FirstOrDefault();
            if (capaNew == null)
            {
                return;
            }

            // Must run before the property copy: it writes the merged flags into the new
            // capability, so the copy loop then carries the union into the known one.
            this.UpdateCharacteristics(capaKnown, capaNew);

            foreach (KeyValuePair<string, string> kvp in capaNew.Properties)
            {
                // New values overwrite existing keys; keys missing from the report are kept.
                capaKnown.Properties[kvp.Key] = kvp.Value;
            }

            //Update services.
            this.UpdateServices(capaKnown.Services, capaNew.Services);

            // A generic LE type is upgraded to a more specific one, but a specific type is never
            // downgraded back to generic.
            if (known.Type == DeviceType.GenericLE && newDevice.Type != DeviceType.GenericLE)
            {
                known.Type = newDevice.Type;
            }

            known.TriggerSelfChanged();
        }

        /// <summary>
        /// Appends services not already present; existing entries are never removed, so the list
        /// only grows.
        /// </summary>
        private void UpdateServices(IList<string> old, IList<string> newList)
        {
            foreach (var service in newList)
            {
                if (!old.Contains(service))
                {
                    old.Add(service);
                }
            }
        }

        private void UpdateCharacteristics(ICapability capaKnown, ICapability capaNew)
        {
            String knownValue = string.Empty;
            String newValue = string.Empty;
            if (capaKnown.Properties.ContainsKey("ble-device-characteristics"))
            {
                knownValue = capaKnown.Properties["ble-device-characteristics"];
            }
            if (capaNew.Properties.ContainsKey("ble-device-characteristics"))
            {
                newValue = capaNew.Properties["ble-device-characteristics"];
            }
            // Written even when neither side had the key, in which case the value is the empty
            // string.
            capaNew.Properties["ble-device-characteristics"] = this.CombineCharacteristics(knownValue, newValue);
        }

        /// <summary>
        /// Flags from both strings are ORed, e.g. known "A" and new "B" give "A, B". Enum.Parse
        /// throws on an unrecognised name, and nothing here catches it.
        /// </summary>
        private string CombineCharacteristics(string knownValue, string newValue)
        {
            DeviceCharacteristics? characteristics = null;
            DeviceCharacteristics? newCharacteristics = null;
            if (!String.IsNullOrWhiteSpace(knownValue))
            {
                characteristics = (DeviceCharacteristics)Enum.Parse(typeof(DeviceCharacteristics), knownValue, true);
            }
            if (!String.IsNullOrWhiteSpace(newValue))
            {
                newCharacteristics = (DeviceCharacteristics)Enum.Parse(typeof(DeviceCharacteristics), newValue, true);
                if (characteristics != null)
                {
                    characteristics = characteristics | newCharacteristics;
                }
                else
                {
                    characteristics = newCharacteristics;
                }
            }
            // Empty string when both inputs are blank, which CombineCharacteristics treats as "no
            // characteristics" on the next merge.
            return characteristics != null ? characteristics.ToString() : String.Empty;
        }

        /// <summary>
        /// Handles the discovery updates
        /// </summary>
        /// <param name="device">The discovered device</param>
        private UpdateDeviceResult TryToAddNewDevice(IDevice device)
        {
            UpdateDeviceResult result = UpdateDeviceResult.DeviceIsAlreadyListed;
            string inMac = this.GetMacAddress(device);

            // A device with no MAC address is never merged or added.
            if (inMac != string.Empty)
            {
                //Try to combine with a known device in MyDevices
                if (this.TryToCombine(device, inMac, DeviceListType.MyDevices))
                {
                    // The device is looked up again by endpoint reference; the combined entry is
                    // expected to now hold the discovered endpoint.
                    IDevice combinedDevice = this.GetDevice(device, DeviceListType.MyDevices);
                    //Check the results of Combining
                    if (combinedDevice != null)
                    {
                        this.AddDevice(combinedDevice, DeviceListType.NearbyDevices);
                        // The handler is copied to a local so a concurrent unsubscribe cannot null
                        // it between the check and the call.
                        DeviceCombinedEventHandler handler = this.deviceCombined;
                        if (handler != null)
                        {
                            handler(this, new DeviceCombinedEventArgs(combinedDevice));
                        }
                    }
                    else
                    {
                        Tracer.Trace("Error: Combining in Devices succeeded, but device is not found!", TRACE_ZONE.ERROR);
                    }
                }
                else
                {
                    //No success to combine with a known device in MyDevices
                    //Try to combine with a known device in NearBy
                    if (!this.TryToCombine(device, inMac, DeviceListType.NearbyDevices))
                    {
                        //Combining didn't work out because there is no known device in Nearby or MyDevices 
                        this.AddDevice(device, DeviceListType.NearbyDevices);
						// Only here is the result DeviceIsNew; merges into either list report the
						// device as already listed.
						this.AddPairedBluetoothDeviceToMyDevices(device, device.Status);
                        result = UpdateDeviceResult.DeviceIsNew;
                    }
                    else
                    {
                        //Check the results of Combining
                        IDevice combinedDevice = this.GetDevice(device, DeviceListType.NearbyDevices);
                        if (combinedDevice != null)
                        {
                            AddPairedBluetoothDeviceToMyDevices(combinedDevice, device.Status);
                        }
                        else
                        {
                            Tracer.Trace("Error: Combining in Nearby succeeded, but device is not found!", TRACE_ZONE.ERROR);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Get's tricky due to 1.) MacAddress or BtMacAddress are not gauranteed to be present  
        /// Work arround: Check for both
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private string GetMacAddress(IDevice device)
        {
            // "mac-address" takes priority over "bt-device-mac-address"; the first capability
            // carrying either key wins.
            string macResult = string.Empty;
            try
            {
                ICapability capa = null;
                capa = device.Capabilities.Where(c => c.Properties.ContainsKey("mac-address")).FirstOrDefault();
                if (capa != null)
                {
                    if (capa.Properties.TryGetValue("mac-address", out macResult))
                    {
                        return macResult;
                    }
                }

                capa = device.Capabilities.Where(c => c.Properties.ContainsKey("bt-device-mac-address")).FirstOrDefault();
                if (capa != null)
                {
                    if (capa.Properties.TryGetValue("bt-device-mac-address", out macResult))
                    {
                        return macResult;
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace("Exception " + ex.Message, TRACE_ZONE.EXCEPTION);
            }

            // Both a missing address and an exception yield the empty string, which callers use to
            // mean "no address".
            Tracer.Trace("Couldn't find mac address for device " + device.FriendlyName, TRACE_ZONE.ERROR);
            return string.Empty;
        }

        /// <summary>
        /// Add's the specified device to the discoveredDevices if it is not already contained. 
        /// </summary>
        /// <param name="device">Device to add</param>
        /// <param name="type">Type of device list (myDevices, nearby)</param>
        private void AddDevice(IDevice device, DeviceListType type)
        {
            DeviceList devices = type == DeviceListType.MyDevices ? this.myDevices : this.nearbyDevices;
            // Contains and Add run under one lock so two threads cannot both add the same device.
            lock (devices.SyncRoot)
            {
                if (!devices.Contains(device))
                {
                    devices.Add(device);
                }
            }
        }

		private void AddPairedBluetoothDeviceToMyDevices(IDevice device, AvailabilityStatusType discoveredStatus)
		{
			// The wrapper decides whether the device has a Bluetooth capability; only paired
			// devices are moved to My Devices.
			GearAccessory gear = new GearAccessory(device);
			this.AddPairedBluetoothDeviceToMyDevices(gear, discoveredStatus);
		}
        private void AddPairedBluetoothDeviceToMyDevices(GearAccessory gear, AvailabilityStatusType discoveredStatus)
        {
            if (gear.BluetoothCapability != null && discoveredStatus == AvailabilityStatusType.Paired)
            {
                this.AddDevice(gear.Device, DeviceListType.MyDevices);
            }           
        }

        /// <summary>
        /// Update discovery index.
        /// </summary>
        /// <param name="knownDevice">Known Device List of Device Hub</param>
        /// <param name="newDevice">Device that contain new discovery index.</param>
        private void UpdateIndex(IDevice knownDevice, IDevice newDevice)
        {
            knownDevice.LastSeenDiscoveryIndex = newDevice.LastSeenDiscoveryIndex;
        }

        /// <summary>
        /// Combine device.
        /// </summary>
        /// <param name="inDevice">Discovered Device</param>
        /// <param name="inMacAddress">MaC Address</param>
        /// <param name="type">My Device or Near By Device</param>
        /// <returns>True if combine</returns>
        private bool TryToCombine(IDevice inDevice, string inMacAddress, DeviceListType type)
        {
            DeviceList devices = type == DeviceListType.MyDevices ? this.myDevices : this.nearbyDevices;
            lock (devices.SyncRoot)
            {
                foreach (var dev in devices)
                {
                    // Matching stops at the first device whose MAC or friendly name matches, so a
                    // name collision can merge with the wrong entry and no later entries are
                    // tried.
                    if (dev.CapabilityPropertyValue(dev.Capabilities, "mac-address") == inMacAddress ||
                        dev.FriendlyName == inDevice.FriendlyName) //Backup match if mac address is missing
                    {
                        var combineResult = dev.Combine(inDevice);
                        if (combineResult)
                        {
                            // The discovery index is copied only when Combine reports success.
                            dev.LastSeenDiscoveryIndex = inDevice.LastSeenDiscoveryIndex; // Update the discovery index  
                        }
                        return combineResult;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a device
        /// </summary>
        /// <param name="device">The device to search</param>
        /// <param name="type">Device type</param>
        /// <returns>IDevice object if found; null if not found.</returns>
        private IDevice GetDevice(IDevice device, DeviceListType type)
        {
            try
            {
                var devices = type == DeviceListType.MyDevices ? this.myDevices : this.nearbyDevices;
                lock (devices.SyncRoot)
                {
                    // Matches on the first capability's endpoint reference only. A device without
                    // capabilities makes First() throw, which is logged and returned as null.
                    return devices.Where(d =>
                    d.HasEndPointReference(device.Capabilities.First().EndPointReference))
                    .FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + " threw " + ex.Message, TRACE_ZONE.EXCEPTION);
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified device is Bluetooth.
        /// </summary>
        /// <param name="dev">The device.</param>
        /// <returns>
        ///   <c>true</c> if the specified device is Bluetooth; otherwise, <c>false</c>.
        /// </returns>
        private bool IsBtDevice(IDevice dev)
        {
            // Any exception while inspecting capabilities is treated as not Bluetooth.
            bool ret = false;
            try
            {
                ret = dev.Capabilities
                                .Where(c => c.Properties.ContainsKey("bt-device-mac-address"))
                                .FirstOrDefault() != null;
            }
            catch (Exception ex)
            {
                Tracer.Trace(ex.Message, TRACE_ZONE.EXCEPTION);
            }

            return ret;
        }
    }
}
