/*
 * Turns events from a Bluetooth discovery service into IDevice reports, covering classic state
 * changes and BLE advertisements. Discover stores the caller's two callbacks, clears the tracked
 * list, starts a periodic sweep and asks the discovery service to call DeviceFound on this object;
 * Stop halts both and reports success. DeviceFound sends state-change events to ProcessFoundDevice
 * and advertising events to ProcessBLEAdvertisement, and both paths end in ReportGenericDevice.
 * The shared foundDevices list, guarded by foundDevicesSyncRoot, keeps one entry per MAC address
 * so each event can be compared with what was last reported, and the sweep reports BLE entries
 * that have gone quiet.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service;
using Nokia_DeviceHub_AppRpcServer;
using Nokia_DeviceHub_BluetoothRegistryManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    public class BluetoothDiscoverer : DHObject, IDiscoverer, IDeviceFoundCallback
    {
        /// <summary>
        /// Both values are milliseconds: the sweep runs every 5000 ms and treats a BLE entry as
        /// stale once it has not been seen for more than 30000 ms.
        /// </summary>
        private const int CLEAN_UP_TIMER_INTERVAL = 5000;
        private const int CLEAN_UP_DEVICE_AFTER_TIMEOUT = 30000;

        /// <summary>
        /// Both callbacks are replaced on every successful Discover call; ReportGenericDevice
        /// relies on discoveredDeviceCB having been set by Discover before any device event
        /// arrives.
        /// </summary>
        private Action<IDiscoverer, DiscoveryFinishedArgs> discoveryFinishedCallback;
        private IBluetoothDeviceDiscovery deviceDiscoverer;
        private IBluetoothDeviceBuilder deviceBuilder;
        private Action<IDevice> discoveredDeviceCB;
        /// <summary>
        /// Holds at most one entry per MAC address, because every lookup-then-add happens under
        /// foundDevicesSyncRoot. Entries are never removed one by one; the list is emptied only by
        /// ClearFoundDevices.
        /// </summary>
        private List<DiscoveredBluetoothDevice> foundDevices;
        private readonly object foundDevicesSyncRoot = new object();
        private IBluetoothRegistryManager registryManager;
        private ILogger logger;
        private IDateTime dateTime;
        private ITimer timer;

        #region DiscoveredBluetoothDevice

        /// <summary>
        /// Memory of what was last seen and last reported for one address, used to decide whether a
        /// new event should be reported and with which status.
        /// </summary>
        private class DiscoveredBluetoothDevice
        {
            public DiscoveredBluetoothDevice()
            {
                // A new entry starts as NotAvailable. TrackAndGetTrackedDevice never overrides
                // this, so CheckAndToggleDeviceStatus copies NotAvailable back whenever it does
                // not toggle.
                LastReportedStatus = AvailabilityStatusType.NotAvailable;
            }

            public string MacAddress { get; set; }

            public string DisplayName { get; set; }

            public AvailabilityStatusType LastReportedStatus { get; set; }

            /// <summary>
            /// Set only on the state-change path; BLE entries created from advertisements keep the
            /// enum default.
            /// </summary>
            public DEVICE_STATE LastServiceReportedState { get; set; }

            public CapabilityType Type { get; set; }

            public DateTime LastSeen { get; set; }

            public BLEExtension BLEData { get; set; }
        }

        /// <summary>
        /// Per-device BLE memory: the device type detected from earlier advertisements and hashes
        /// of payloads already reported, so an unchanged payload is not reported again.
        /// </summary>
        private class BLEExtension
        {
            private List<int> dataHashes;
            public BLEExtension()
            {
                dataHashes = new List<int>();
                Type = DeviceType.NotDefined;
            }

            public DeviceType Type { get; set; }

            public void AddHash(byte[] data)
            {
                int hash = SimpleHash(data);
                // Keeps the list free of duplicates, so a payload seen many times adds one hash.
                if (dataHashes.Contains(hash)) { return; }
                dataHashes.Add(hash);
            }

            public bool HashExists(byte[] data)
            {
                return dataHashes.Contains(SimpleHash(data));
            }

            /// <summary>
            /// Mixes the length into the top byte and adds each byte shifted left. The shift lags
            /// one step behind the index: bytes 0 and 1 are unshifted, byte 2 is shifted by 1, and
            /// so on up to 7. For {1, 2}: 2 &lt;&lt; 24 = 33554432, plus 1 and 2, gives 33554435.
            /// Different payloads can give the same value and then count as already reported.
            /// </summary>
            private int SimpleHash(byte[] data)
            {
                // Null and empty payloads both hash to 0 and are treated as the same payload.
                if (data == null || data.Length == 0) { return 0; }
                int hash = data.Length << 24;
                int id = 0;
                for (int i = 0; i < data.Length; ++i)
                {
                    hash += data[i] << id;
                    id = i % 8;
                }
                return hash;
            }
        }

        #endregion

        public BluetoothDiscoverer(ILogger inLogger, 
            IBluetoothDeviceDiscovery inDeviceDiscoverer,
            IBluetoothRegistryManager inRegistryManager,
            IBluetoothDeviceBuilder inBluetoothBuilder,
            IDateTime inDateTime,
            ITimer inTimer)
        {
            timer = inTimer;
            dateTime = inDateTime;
            logger = inLogger;
            deviceDiscoverer = inDeviceDiscoverer;
            deviceBuilder = inBluetoothBuilder;
            registryManager = inRegistryManager;
            // Starts empty; entries appear only through device events after Discover.
            foundDevices = new List<DiscoveredBluetoothDevice>();
        }

        #region IDiscoverer

        public string Name
        {
            get { return "Bluetooth"; }
        }

        public DiscoveryType Type
        {
            // Continuous: once started, discovery runs until Stop, with the sweep timer re-arming
            // itself.
            get { return DiscoveryType.Continuous; }
        }

        public bool IsBusy
        {
            get { return deviceDiscoverer.IsDiscovering; }
        }
        #endregion

        #region IDiscoverer

        public bool Discover(int duration, Action<IDevice> inDiscoveredDeviceCallback, Action<IDiscoverer, DiscoveryFinishedArgs> inDiscoveryFinishedCallback)
        {
            Tracer.Trace("BluetoothDiscoverer: Discover");

            // Returns false only when the discovery service is already running, leaving the
            // existing callbacks in place.
            if (deviceDiscoverer.IsDiscovering) { return false; }

            discoveredDeviceCB = inDiscoveredDeviceCallback;
            discoveryFinishedCallback = inDiscoveryFinishedCallback;

            // The sweep is started before discovery; it re-arms itself after each pass.
            timer.Start(new Action<object>((a) => CleanNotSeenBLEDevices(a)), CLEAN_UP_TIMER_INTERVAL, null);
            // Clearing before StartDiscovery makes every address count as new in this session.
            this.ClearFoundDevices();
            // A failed start still returns true; the caller learns of the failure through the
            // finished callback with success false.
            if (!deviceDiscoverer.StartDiscovery(this))
            {
                OnDiscoveryFinished(false);
            }
            return true;
        }
        #endregion

        #region IDiscoverer

        /// <summary>
        /// Stop the discoverer
        /// </summary>
        public void Stop()
        {
            // Stops the sweep first and then the service, then reports a successful finish even if
            // no discovery was running.
            timer.Stop();
            deviceDiscoverer.StopDiscovery();
            OnDiscoveryFinished(true);
        }

        #endregion

        /// <summary>
        /// Does nothing; tracked entries are cleared only by Discover or by a disabled or failed
        /// radio.
        /// </summary>
        public void Reset() { }



        #region IBluetoothDeviceFoundCB

        public void DeviceFound(ServiceDevice device)
        {
            // Exceptions here must be guarded, not to harm the
            // background service.
            try
            {
                // Event types other than these two are ignored.
                if (device.Type == ServiceType.eClientDeviceStateChanged)
                {
                    ProcessFoundDevice(device);
                }
                else if (device.Type == ServiceType.eAdvertisingDataChanged || device.Type == ServiceType.eAdvertisingDataChanged)
                {
                    this.ProcessBLEAdvertisement(device);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a state-change event. With the radio disabled or in error it drops all tracking
        /// and reports the device as Available. Otherwise it records the address; entries already
        /// known as BLE are handed to HandleBLEDeviceStateChange, which does its own reporting. For
        /// a repeat sighting of a classic device, CheckAndToggleDeviceStatus may overwrite the
        /// converted status before the generic device is built and reported.
        /// </summary>
        private void ProcessFoundDevice(ServiceDevice device)
        {
            BluetoothDevice foundDevice = GetBluetoothDevice(device);
            if (deviceDiscoverer.BluetoothState == RADIO_STATE.BluetoothRadioStateDisabled ||
                deviceDiscoverer.BluetoothState == RADIO_STATE.BluetoothRadioStateError)
            {
                // Only clear ble devices.
                // Classic found devices are not tracked in BT disabled mode.
                ClearFoundDevices();
                foundDevice.Status = AvailabilityStatusType.Available;
            }
            else
            {
                DiscoveredBluetoothDevice oldEntry;
                DiscoveredBluetoothDevice newEntry;
                bool isNewDetect = false;
                // After this call, oldEntry is never null: for a first sighting it is the same
                // object as newEntry.
                TrackAndGetTrackedDevice(device, out oldEntry, out newEntry, out isNewDetect);
                // A classic event for an address first seen in an advertisement stays on the BLE
                // path, so its type and name memory is kept.
                if (oldEntry.Type == CapabilityType.BLE) 
                {
                    HandleBLEDeviceStateChange(oldEntry, device);
                    return;
                }
                if (!isNewDetect)
                {
                    CheckAndToggleDeviceStatus(foundDevice, oldEntry, newEntry);
                }
            }
            Tracer.Trace("BluetoothDiscoverer: DeviceFound, Name=" + device.Name +
                " state: " + foundDevice.Status + " bt:" + deviceDiscoverer.BluetoothState);
            IDevice generic = deviceBuilder.BuildGenericDevice(foundDevice);
            ReportGenericDevice(generic);
        }

        /// <summary>
        /// Looks up the address under the lock and adds newEntry if it is absent. Either way the
        /// tracked entry's LastSeen is refreshed, so this path also delays the BLE sweep for that
        /// address.
        /// </summary>
        private void TrackAndGetTrackedDevice(ServiceDevice device, out DiscoveredBluetoothDevice oldEntry, out DiscoveredBluetoothDevice newEntry, out bool isNew)
        {
            isNew = false;
            oldEntry = null;
            newEntry = new DiscoveredBluetoothDevice()
            {
                DisplayName = device.Name,
                MacAddress = device.BluetoothAddress,
                LastServiceReportedState = device.ServiceReportedState,
                Type = CapabilityType.Bluetooth, 
                LastSeen = dateTime.Now
            };

            lock (foundDevicesSyncRoot)
            {
                oldEntry = foundDevices.Where(d => d.MacAddress == device.BluetoothAddress).FirstOrDefault();
                if (oldEntry != null)
                {
                    isNew = false;
                }
                else
                {
                    // fist time we have found it
                    isNew = true;
                    oldEntry = newEntry;
                    foundDevices.Add(newEntry);
                }
                oldEntry.LastSeen = dateTime.Now;
            }
        }

        /// <summary>
        /// Decides the status of a repeat classic sighting and updates the stored entry. Example: a
        /// first UNAVAILABLE event stores NotAvailable. A second UNAVAILABLE event with the same
        /// name sets deviceHasComeBack, so Available is reported and stored. A third finds
        /// Available stored, does not toggle, and reports NotAvailable, so repeated UNAVAILABLE
        /// events alternate.
        /// </summary>
        private void CheckAndToggleDeviceStatus(BluetoothDevice bluetoothDevice, DiscoveredBluetoothDevice previouslyDiscovered, DiscoveredBluetoothDevice newEntry)
        {
            // These checks we are not sure of:
            // - if the name is changing
            // - if the device has been off and now found in available state
            // We might toggle the state ourselves
            try { 
                
            // A blank new name never counts as a change, so a nameless event cannot erase the
            // stored name.
            bool nameChanged = previouslyDiscovered.DisplayName != bluetoothDevice.DisplayName && !String.IsNullOrWhiteSpace(bluetoothDevice.DisplayName);
            bool deviceHasComeBack = previouslyDiscovered.LastReportedStatus == AvailabilityStatusType.NotAvailable &&
                previouslyDiscovered.LastServiceReportedState == DEVICE_STATE.DEVICE_STATE_UNAVAILABLE
                && newEntry.LastServiceReportedState == DEVICE_STATE.DEVICE_STATE_UNAVAILABLE;
            bool deviceIsBackInConnectedState = previouslyDiscovered.LastServiceReportedState == DEVICE_STATE.DEVICE_STATE_UNKNOWN_BLE &&
                newEntry.LastServiceReportedState == DEVICE_STATE.DEVICE_STATE_UNAVAILABLE;

            // this is not perfect, but the service does not tell us whats happening
            bool statusToggled = false;
            if (!nameChanged)
            {
                if (deviceHasComeBack || deviceIsBackInConnectedState)
                {
                    // this is not correct, but the service does not send this status
                    bluetoothDevice.Status = AvailabilityStatusType.Available;
                    previouslyDiscovered.LastReportedStatus = AvailabilityStatusType.Available;
                    statusToggled = true;
                }
            }

            if (!statusToggled)
            {
                // newEntry.LastReportedStatus is always the NotAvailable default here, so an
                // untoggled sighting resets the stored status to NotAvailable.
                previouslyDiscovered.LastReportedStatus = newEntry.LastReportedStatus;
            }

            if (nameChanged)
            {
                previouslyDiscovered.DisplayName = newEntry.DisplayName;
            }
            // The service state is always stored, so the next event is compared with this one.
            previouslyDiscovered.LastServiceReportedState = newEntry.LastServiceReportedState;
            } catch { }
        }

        /// <summary>
        /// The class of device is resolved through the registry manager, and the status comes from
        /// DeviceStateConverter.
        /// </summary>
        private BluetoothDevice GetBluetoothDevice(ServiceDevice device)
        {
            return new BluetoothDevice()
            {
                ClassOfDevice             = ClassOfDeviceConverter(device.ClassOfDevice),
                ClassOfDeviceNumber       = device.ClassOfDevice,
                DisplayName               = device.Name,
                MacAddress                = device.BluetoothAddress,
                Status                    = DeviceStateConverter(device.ServiceReportedState)
            };
        }

        /// <summary>
        /// Static public method that converts WPDeviceState enumeration to
        /// Accessory availability status
        /// </summary>
        /// <param name="inState">WPDEVICE_STATE</param>
        /// <returns>AvailabilityStatusType</returns>
        public static AvailabilityStatusType DeviceStateConverter(DEVICE_STATE inState)
        {
            // FOUND and UNAVAILABLE map to NotAvailable; PAIRED and MISSING to PairedNotAvailable;
            // DISCONNECTED and UNKNOWN_BLE to Paired; UNPAIRED and any unlisted state to
            // Available.
            switch (inState)
            {
                case DEVICE_STATE.DEVICE_STATE_UNAVAILABLE:
                    return AvailabilityStatusType.NotAvailable;
                case DEVICE_STATE.DEVICE_STATE_FOUND:
                    return AvailabilityStatusType.NotAvailable;
                case DEVICE_STATE.DEVICE_STATE_UNPAIRED:
                    return AvailabilityStatusType.Available;
                case DEVICE_STATE.DEVICE_STATE_PAIRED:
                    return AvailabilityStatusType.PairedNotAvailable;
                case DEVICE_STATE.DEVICE_STATE_MISSING:
                    return AvailabilityStatusType.PairedNotAvailable; 
                case DEVICE_STATE.DEVICE_STATE_CONNECTED:
                    return AvailabilityStatusType.Connected;
                case DEVICE_STATE.DEVICE_STATE_DISCONNECTED:
                    return AvailabilityStatusType.Paired;
                case DEVICE_STATE.DEVICE_STATE_UNKNOWN_BLE:
                    return AvailabilityStatusType.Paired;
                default:
                    return AvailabilityStatusType.Available;
            }
        }
        #endregion

        /// <summary>
        /// Takes the same lock as every lookup, so no event adds an entry halfway through a clear.
        /// </summary>
        private void ClearFoundDevices()
        {
            lock (foundDevicesSyncRoot)
            {
                foundDevices.Clear();
            }
        }

        /// <summary>
        /// Splits the raw class-of-device integer into its three parts through the registry
        /// manager.
        /// </summary>
        private ClassOfDeviceType ClassOfDeviceConverter(int classOfDevice)
        {
            int deviceMajor, deviceMinor, serviceMajor;
            // The out arguments are passed in the order deviceMajor, serviceMajor, deviceMinor,
            // while the constructor takes deviceMajor, deviceMinor, serviceMajor.
            registryManager.ResolveCOD(classOfDevice, out deviceMajor, out serviceMajor, out deviceMinor);
            return new ClassOfDeviceType(deviceMajor, deviceMinor, serviceMajor);
        }

        /// <summary>
        /// Handles the BLE scanned advertisement data.
        /// </summary>
        /// <param name="device"></param>
        private void ProcessBLEAdvertisement(ServiceDevice device)
        {
            Tracer.Trace("BLE add " + device.BluetoothAddress + " " + device.DataLength, TRACE_ZONE.VERBOSE);

            DiscoveredBluetoothDevice oldEntry = null;
            IDevice generic = null;
            lock (foundDevicesSyncRoot)
            {
                try
                {
                    oldEntry = foundDevices.Where(d => d.MacAddress == device.BluetoothAddress).FirstOrDefault();
                    if (oldEntry != null) 
                    {
                        ReportPreviouslyDiscoveredDevice(oldEntry, device);
                    } 
                    else 
                    {
                        DiscoveredBluetoothDevice newEntry = new DiscoveredBluetoothDevice()
                        {
                            LastReportedStatus = AvailabilityStatusType.Initial,
                            LastSeen = dateTime.Now,
                            MacAddress = device.BluetoothAddress,
                            Type = CapabilityType.BLE,
                            BLEData = new BLEExtension()
                        };
                        foundDevices.Add(newEntry);

                        generic = deviceBuilder.BuildUpdatedBLEDeviceChars(device);
                        // A nameless first advertisement is sent as a name change and leaves
                        // DisplayName unset, so a later named advertisement can fill it in.
                        if (String.IsNullOrWhiteSpace(generic.FriendlyName))
                        {
                            generic.UpdateType = DeviceUpdateType.NameChange;
                        }
                        else
                        {
                            newEntry.DisplayName = generic.FriendlyName;
                        }
                        generic.Status = AvailabilityStatusType.NotAvailable; // must tweak status, otherwise thers some crash            
                        Tracer.Trace("BLE ReportNotKnownDeviceAvailabilityStatus", TRACE_ZONE.VERBOSE);
                        ReportGenericDevice(generic);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Build an updated Generic device, used for BLE only
        /// </summary>
        /// <param name="known"></param>
        /// <param name="found"></param>
        private void ReportPreviouslyDiscoveredDevice(DiscoveredBluetoothDevice known, ServiceDevice found)
        {
            if (!String.IsNullOrWhiteSpace(known.DisplayName)) { found.Name = known.DisplayName; } else { known.DisplayName = found.Name; } // to avoid losing the accessory friendly name
            known.LastSeen = dateTime.Now;
            bool createFreshNewDevice = false;
            
            if (String.IsNullOrWhiteSpace(found.Name))
            {
                ReportPreviouslyDiscoveredDeviceWithoutAName(known, found);
                return;
            }
            
            if (found.DataLength > 0)
            {
                // An entry created by a classic state event has no BLE data until its first
                // advertisement with data.
                if (known.BLEData == null) { known.BLEData = new BLEExtension(); }
                if (!known.BLEData.HashExists(found.Data))
                {
                    known.BLEData.AddHash(found.Data);
                    createFreshNewDevice = true;
                }
            }
            Tracer.Trace("BLE report " + known.LastReportedStatus + " " + known.Type + " " + createFreshNewDevice, TRACE_ZONE.VERBOSE);
            if (known.LastReportedStatus == AvailabilityStatusType.Available ||
                known.Type != CapabilityType.BLE || createFreshNewDevice)
            {
                known.Type = CapabilityType.BLE;
                IDevice generic = deviceBuilder.BuildUpdatedBLEDeviceChars(found);
                RecordDeviceType(known.BLEData, generic);
                known.LastReportedStatus = generic.Status;
                generic.UpdateType = DeviceUpdateType.BLEDataChange;
                Tracer.Trace("BLE add data" + found.BluetoothAddress + " " + found.DataLength, TRACE_ZONE.VERBOSE);
                ReportGenericDevice(generic);
            }
        }
        
        /// <summary>
        /// Build a concistent Generic BLE device when subsequent BLE advertisement does not contain friendlyname
        /// </summary>
        /// <param name="known"></param>
        /// <param name="found"></param>
        private void ReportPreviouslyDiscoveredDeviceWithoutAName(DiscoveredBluetoothDevice known, ServiceDevice found)
        {
            Tracer.Trace("BLE ReportKnownFoundUnnamedDevice status:" + known.LastReportedStatus +
                " type:" + known.Type + " addr:" + known.MacAddress, TRACE_ZONE.VERBOSE);
            if (known.LastReportedStatus == AvailabilityStatusType.Available)
            {
                known.Type = CapabilityType.BLE;
                IDevice generic = deviceBuilder.BuildUpdatedBLEDeviceChars(found);
                RecordDeviceType(known.BLEData, generic);
                if (String.IsNullOrWhiteSpace(generic.FriendlyName)) 
                {
                    generic.UpdateType = DeviceUpdateType.NameChange;
                }
                else 
                {
                    known.DisplayName = generic.FriendlyName;
                }
                Tracer.Trace("BLE add data" + found.BluetoothAddress + " " + found.DataLength, TRACE_ZONE.VERBOSE);
                ReportGenericDevice(generic);
            }
        }

        /// <summary>
        /// Returns NotDefined both when no BLE data exists and when no type has been detected yet.
        /// </summary>
        private DeviceType GetRecordedType(BLEExtension bleData)
        {
            if (bleData != null && bleData.Type != DeviceType.NotDefined) { return bleData.Type; }
            return DeviceType.NotDefined;
        }

        /// <summary>
        /// Works in both directions: a type detected in this advertisement is remembered, and an
        /// undetected type is filled from memory. When there is no BLE data, the device keeps
        /// whatever type the builder gave it.
        /// </summary>
        private void RecordDeviceType(BLEExtension bleData, IDevice generic)
        {
            if (bleData != null)
            {
                if (generic.Type != DeviceType.NotDefined) { bleData.Type = generic.Type; } else { generic.Type = bleData.Type; }
            }
        }

        private void CleanNotSeenBLEDevices(Object state)
        {
            try
            {
                IEnumerable<DiscoveredBluetoothDevice> bleDevices = null;
                lock (foundDevicesSyncRoot)
                {
                    // ToList copies the matching entries under the lock, so the loop does not walk
                    // the live list while events add to it.
                    bleDevices = foundDevices.Where(d => d.Type == CapabilityType.BLE).ToList();
                }
                foreach (DiscoveredBluetoothDevice device in bleDevices)
                {
                    double millisecondsSinceLastSeen = dateTime.Now.Subtract(device.LastSeen).TotalMilliseconds;
                    // For example, an entry last seen 31000 ms ago passes this check, but one seen
                    // 30000 ms ago does not. Entries with status Initial, Available or Connected
                    // are never reported by the sweep.
                    if (millisecondsSinceLastSeen > CLEAN_UP_DEVICE_AFTER_TIMEOUT)
                    {
                        // A stale device whose last status was Paired or NotAvailable is reported
                        // NotAvailable once and its stored status set to Available, so later passes
                        // skip it until its status changes again.
                        if (device.LastReportedStatus == AvailabilityStatusType.Paired || device.LastReportedStatus == AvailabilityStatusType.NotAvailable)
                        {
                            device.LastReportedStatus = AvailabilityStatusType.Available;
                            Tracer.Trace("Generating NotAvailable status for BLE device " + device.DisplayName, TRACE_ZONE.VERBOSE);
                            ReportGenericDevice(deviceBuilder.BuildGenericBLEDevice(device.MacAddress, AvailabilityStatusType.NotAvailable, device.DisplayName));
                        }
                    }
                }
            }
            catch { }
            // Reenable the timer
            timer.Start(new Action<Object>((a) => CleanNotSeenBLEDevices(a)), CLEAN_UP_TIMER_INTERVAL, null);
        }

        /// <summary>
        /// Handles a classic state event for an entry tracked as BLE. It always refreshes LastSeen
        /// and any non-blank name. It stays silent only when NotAvailable is already stored and the
        /// service again reports UNAVAILABLE. Example: with NotAvailable stored, a CONNECTED event
        /// stores and reports Connected, typed from the remembered BLE type.
        /// </summary>
        private void HandleBLEDeviceStateChange(DiscoveredBluetoothDevice oldEntry, ServiceDevice bluetoothDevice)
        {
            oldEntry.LastSeen = dateTime.Now;
            if (!String.IsNullOrWhiteSpace(bluetoothDevice.Name)) { oldEntry.DisplayName = bluetoothDevice.Name; }
            if (oldEntry.LastReportedStatus != AvailabilityStatusType.NotAvailable || bluetoothDevice.ServiceReportedState != DEVICE_STATE.DEVICE_STATE_UNAVAILABLE)
            {
                AvailabilityStatusType availabilityStatus = DeviceStateConverter(bluetoothDevice.ServiceReportedState);
                oldEntry.LastReportedStatus = availabilityStatus;

                // MAC, Availability, Name
                IDevice generic = deviceBuilder.BuildGenericBLEDevice(oldEntry.MacAddress, availabilityStatus, oldEntry.DisplayName);
                generic.Type = GetRecordedType(oldEntry.BLEData);
                ReportGenericDevice(generic);
            }
        }

        /// <summary>
        /// Every report goes through here. A device without a friendly name is always marked as a
        /// name change, and the caller's device callback then runs on the thread that delivered the
        /// event or the sweep.
        /// </summary>
        private void ReportGenericDevice(IDevice device)
        {
            if (device.UpdateType != DeviceUpdateType.NameChange && String.IsNullOrWhiteSpace(device.FriendlyName))
            {
                // assume the name was not reported
                device.UpdateType = DeviceUpdateType.NameChange;
            }

            Tracer.Trace("ReportDevice " + device.FriendlyName + " " + device.Status + " " + device.UpdateType + " " + device.Type, TRACE_ZONE.VERBOSE);

            discoveredDeviceCB.Invoke(device);
        }

        private void OnDiscoveryFinished(bool success)
        {
            // The finished callback may be null when Stop is called before any Discover, so the
            // null check keeps Stop usable then.
            if (discoveryFinishedCallback != null)
            {
                discoveryFinishedCallback.Invoke(this, new DiscoveryFinishedArgs(success, String.Empty));
            }
            Tracer.Trace("OnDiscoveryFinished");
        }
    }
}
