    /*
     * Keeps two device lists: remembered devices, which are saved through data storage, and nearby
     * devices. It syncs the remembered list with Bluetooth devices and refreshes each device's
     * Bluetooth properties from the property service, the registry and device configurations.
     * Because MyDeviceList overrides insert and remove, every change to the remembered list
     * creates or drops backing objects under one async lock. LoadDevices fills the list and then
     * calls RefreshDevices, which runs the sync before the property update, the nearby merge, the
     * location update, the save and the app-version check. Property-change and radio-state events
     * push their work through the dispatcher.
     */
    using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.ContentProviders.DeviceProperties;
using Nokia.DeviceHub.Discovery.Bluetooth;
using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Discovery.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Service.Implementation;
using Nokia.DeviceHub.Utils;
using Nokia_DeviceHub_AppRpcServer;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    public class DeviceManager : DHObject, IDeviceManager, IDisposable
    {
        /// <summary>
        /// Also used as the lock object in LoadDevices and SaveDevices, so a load and a store never
        /// overlap.
        /// </summary>
        IDataStorage dataStorage;

        /// <summary>
        /// The same locator is passed to both the load and the store, so both read and write one
        /// stored list.
        /// </summary>
        string deviceStorageLocator;
        /// <summary>
        /// Created with this manager, so each insert or removal on it calls DeviceAdded or
        /// DeviceRemoved.
        /// </summary>
        MyDeviceList devices;

        /// <summary>
        /// Filled only from connected remembered devices in AddConnectedDeviceToNearby, and pruned
        /// of Bluetooth-only entries when the radio turns off.
        /// </summary>
        DeviceList nearbyDevices;

        IBluetoothDeviceSync bluetoothDeviceSync;

        IBackingObjectStore backingObjectStore;

        IDeviceProperties devicePropertyService;

        ISmartDispatcher dispatcher;

        IDeviceHubService service;

        ILastSeenInfoUpdater locationUpdater;

        IDeviceConfigurationProvider deviceConfigurationProvider;

        private IBluetoothDeviceTypeDetector typeDetector;

        /// <summary>
        /// Holds the value returned by SyncBluetoothDevices. It starts false and keeps its earlier
        /// value if that call throws; while it is false, turning the radio on starts a resync.
        /// </summary>
        private bool deviceSyncSucceeded; // main flag to indicate whether we have succeeded to do the syncing

        /// <summary>
        /// While this is true, SyncDevices returns false at once instead of starting a second sync.
        /// </summary>
        private bool isSynchingDevices; // sub flag to just synching status of device

        private INearbyBluetoothTracker nearbyBluetoothTracker;

        public event DeviceRemovedEvent DeviceRemovedEvent;

        private IRegistryManager registryManager;

        private Nokia_DeviceHub_BluetoothRegistryManager.IBluetoothRegistryManager bluetoothRegManager;

        /// <summary>
        /// Only CheckAppUpdate sets this to true, and nothing in this class sets it back to false
        /// after construction.
        /// </summary>
        private bool appOutOfDate;

        /// <summary>
        /// Makes backing-object creation and removal run one at a time. It is disposed in Dispose.
        /// </summary>
        readonly AsyncLock myDeviceListBackingLock = new AsyncLock();

        /// <summary>
        /// All dependencies are stored before the event subscriptions at the end, so a handler that
        /// fires early finds its fields set.
        /// </summary>
        public DeviceManager(IDataStorage inDataStorage, string inDeviceStorageLocator, IBluetoothDeviceSync inBluetoothDeviceSync,
                             IBackingObjectStore inBackingObjectStore, ISmartDispatcher inDispatcher,
                             IDeviceProperties inDevicePropertyService, IDeviceHubService inService, ILastSeenInfoUpdater inLocationUpdater,
                             IDeviceConfigurationProvider inDeviceConfigurationProvider,
                             IRegistryManager inRegistryManager, Nokia_DeviceHub_BluetoothRegistryManager.IBluetoothRegistryManager inBtRegManager, 
                             IBluetoothDeviceTypeDetector inTypeDetector,
                             INearbyBluetoothTracker inNearbyBluetoothTracker)
        {
            nearbyBluetoothTracker = inNearbyBluetoothTracker;
            bluetoothDeviceSync = inBluetoothDeviceSync;
            backingObjectStore = inBackingObjectStore;

            dataStorage = inDataStorage;
            deviceStorageLocator = inDeviceStorageLocator;

            // Passing this lets MyDeviceList call back into DeviceAdded and DeviceRemoved.
            devices = new MyDeviceList(this);
            nearbyDevices = new DeviceList();

            dispatcher = inDispatcher;
            devicePropertyService = inDevicePropertyService;

            service = inService;
            locationUpdater = inLocationUpdater;
            deviceConfigurationProvider = inDeviceConfigurationProvider;
            registryManager = inRegistryManager;
            bluetoothRegManager = inBtRegManager;

            typeDetector = inTypeDetector;

            AppOutOfDate = false;

            devicePropertyService.DevicePropertiesChanged +=
                new DevicePropertiesChangedEventHandler(DevicePropertyService_DevicePropertiesChanged);

            service.BluetoothService.BluetoothRadioStateChangedEvent +=
                new BluetoothRadioStateChangedEvent(BluetoothService_BluetoothRadioStateChangedEvent);

            // Starts unsignalled. RefreshDevices resets it and SyncDev sets it once the sync step
            // ends.
            SyncBtDevicesFinished = new AutoResetEvent(false);
        }

        /// <summary>
        /// Callers get the MyDeviceList itself, so their adds and removes also create or drop
        /// backing objects.
        /// </summary>
        public DeviceList Devices
        {
            get { return devices; }
        }

        public DeviceList NearbyDevices
        {
            get { return nearbyDevices; }
        }

        // add one flag to indicate whether we are searching for BtDevices to an already opened Main Page
        public AutoResetEvent SyncBtDevicesFinished{ get; private set; }

        /// <summary>
        /// Written only through SetProperty inherited from DHObject, which receives the name
        /// "AppOutOfDate" along with the new value.
        /// </summary>
        public bool AppOutOfDate
        {
            get { return appOutOfDate; }
            private set { SetProperty(ref appOutOfDate, value, "AppOutOfDate"); }
        }

        /// <summary>
        /// Declared async void and called without await from MyDeviceList.InsertItem, so the list
        /// change finishes before the backing object exists. Exceptions from the store are traced
        /// and do not reach the caller.
        /// </summary>
        public async void DeviceAdded(IDevice device)
        {
            Logger.Info("Creating backing objects for " + device.FriendlyName);

            using (await myDeviceListBackingLock.LockAsync())
            {
                // The original flag is kept so the finally block restores it. For example, a
                // device that was false becomes true only while its backing object is being
                // created, and returns to false even if creation throws.
                bool initializing = device.IsInitializing;

                try
                {
                    device.IsInitializing = true;
                    await backingObjectStore.CreateBackingObjectFor(device);

                    Tracer.Trace("Device backing object added in DeviceManager", TRACE_ZONE.SERVICE);
                }
                catch (Exception exception)
                {
                    Tracer.Trace("Exception when trying to create backing objects " + exception.Message, TRACE_ZONE.UTIL);
                }
                finally
                {
                    device.IsInitializing = initializing;
                }
            }
        }

        /// <summary>
        /// Called from MyDeviceList.RemoveItem after the device has already left the list. Store
        /// exceptions are traced and not rethrown.
        /// </summary>
        public async void DeviceRemoved(IDevice device)
        {
            Tracer.Trace("Removing objects from " + device.FriendlyName, TRACE_ZONE.SERVICE);

            using (await myDeviceListBackingLock.LockAsync())
            {
                try
                {
                    await backingObjectStore.RemoveBackingObject(device);
                    
                    Tracer.Trace("Device backing object removed in DeviceManager", TRACE_ZONE.SERVICE);
                }
                catch (Exception exception)
                {
                    Tracer.Trace("Exception when removing backing objects " + exception.Message, TRACE_ZONE.SERVICE);
                }
            }
        }

        /// <summary>
        /// If storage returns null, the current list is kept unchanged. Otherwise it is cleared and
        /// refilled, and each Add goes through MyDeviceList.
        /// </summary>
        public async Task LoadDevices()
        {
            lock (dataStorage)
            {
                DeviceList tempDevices = dataStorage.LoadDevices(deviceStorageLocator);

                if (tempDevices != null)
                {
                    devices.Clear();

                    // NFC-only devices are marked Available. Every other loaded device is marked
                    // Unable until the Bluetooth sync and the status refresh update it.
                    foreach (IDevice lastSeenDevice in tempDevices)
                    {
                        // set nearby devices to gray
                        lastSeenDevice.Status = (lastSeenDevice.IsNFCOnlyDevice()) ? AvailabilityStatusType.Available : AvailabilityStatusType.Unable;
                        devices.Add(lastSeenDevice);
                    }
                }
            }

            // Awaited after the lock block ends, because C# does not allow await inside a lock
            // statement.
            await RefreshDevices();
        }

        public void Unload()
        {
            backingObjectStore.Unload();
        }

        /// <summary>
        /// Bundles the manager and one deleted-device list, so the sync, the notification and the
        /// status refresh share that list.
        /// </summary>
        private class SyncDev
        {
            public DeviceList deletedDevices;
            public DeviceManager manager;

            /// <summary>
            /// The signal is raised right after SyncDevices returns. SyncDevices catches sync
            /// exceptions and also returns early when a sync is already running, so waiters are
            /// released in those cases too.
            /// </summary>
            public async System.Threading.Tasks.Task SyncDevice()
            {
                await manager.SyncDevices(manager.devices, deletedDevices);

                manager.SyncBtDevicesFinished.Set();

                manager.NotifyDeletedDevice(deletedDevices);

                await manager.backingObjectStore.RefreshDeviceStatuses();
            }
        }

        /// <summary>
        /// Each call makes a fresh deleted list, so notifications cover only devices removed by
        /// this refresh.
        /// </summary>
        public async Task RefreshDevices()
        {
            SyncDev sync = new SyncDev();
            sync.manager = this;
            sync.deletedDevices = new DeviceList();

            #region bluetooth device sync

            // Reset before the sync, so a waiter only sees the signal from this refresh and not
            // from an earlier one.
            SyncBtDevicesFinished.Reset();

            // SyncDevice is awaited to completion on the calling context, so the steps below run
            // only after the Bluetooth sync has ended. SyncBtDevicesFinished also marks the end of
            // that sync.
            await sync.SyncDevice();

            // give this device properties update at the end
            UpdateDeviceProperties();

            // Runs after the property update, so devices marked Connected by the sync or status
            // refresh are copied into the nearby list.
            AddConnectedDeviceToNearby();

            // The location step runs before SaveDevices, so the list written to storage reflects
            // whatever it changed.
            await locationUpdater.Update(devices);

            SaveDevices();

            // Runs last, on the list after sync and property updates.
            CheckAppUpdate();

            #endregion
        }

        /// <summary>
        /// Writes the whole remembered list under the dataStorage lock.
        /// </summary>
        public void SaveDevices()
        {
            lock (dataStorage)
            {
                dataStorage.StoreDevices(devices, deviceStorageLocator);
            }
        }

        /// <summary>
        /// Returns false and does nothing when the device is not remembered. Otherwise it resets
        /// the name, removes the device (which starts DeviceRemoved through MyDeviceList), saves,
        /// and may then unpair.
        /// </summary>
        public bool ForgetDevice(IDevice device)
        {
            if (Devices.Contains(device))
            {
                device.ResetName();
                Devices.RemoveItem(device);

                SaveDevices();

                string btAddress = device.CapabilityPropertyValue(device.Capabilities, "bt-device-mac-address");
                string profiles = device.CapabilityPropertyValue(device.Capabilities, DevicePropertyType.ProfilesList.ToString());

                // Unpairing needs both a MAC address and a profile list value. A device missing
                // either is only forgotten, not unpaired.
                if (!String.IsNullOrEmpty(btAddress) && !String.IsNullOrEmpty(profiles))
                {
                    // The profile list string is parsed as an integer. Only the values 5 and 2
                    // lead to backing-object removal and unpairing; for example "3" leaves the
                    // pairing in place. A non-numeric value makes Convert.ToInt32 throw after the
                    // device was already removed and saved.
                    if (Convert.ToInt32(profiles) == 5 ||
                        Convert.ToInt32(profiles) == 2
                       )
                    {
                        backingObjectStore.RemoveBackingObject(device);
                        service.UnpairDevice(btAddress);
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for a device already remembered. New devices have their properties written
        /// to the registry before they are added and saved.
        /// </summary>
        public bool RememberDevice(IDevice device)
        {
            if (!Devices.Contains(device))
            {
                SaveDevicePropertiesToRegistry(device);

                Devices.Add(device);

                SaveDevices();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The device argument is not used; the whole list is saved.
        /// </summary>
        public void SaveChanges(IDevice device)
        {
            SaveDevices();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the async lock is released here.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                myDeviceListBackingLock.Dispose();
            }
        }

        /// <summary>
        /// Locks the remembered list first and the nearby list second. The query is lazy, so it is
        /// evaluated inside both locks.
        /// </summary>
        private void AddConnectedDeviceToNearby()
        {
            lock (devices.SyncRoot)
            {
                var connectedDevices =
                    from d in devices
                    where d.Status == AvailabilityStatusType.Connected
                    select d;

                lock (nearbyDevices.SyncRoot)
                {
                    foreach (IDevice device in connectedDevices)
                    {
                        // Contains keeps duplicates out. This method only adds; devices that are
                        // no longer connected stay in the nearby list.
                        if (nearbyDevices.Contains(device) == false)
                        {
                            nearbyDevices.Add(device);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands the nearby list to the tracker and traces any exception instead of throwing it.
        /// </summary>
        public void UnloadRefresh()
        {
            try
            {
                nearbyBluetoothTracker.RemoveAndUpdateBluetoothOnlyDevices(NearbyDevices); 
            }
            catch (Exception e)
            {
                Tracer.Trace("Exception while removed bluetooth devices" + e.Message, TRACE_ZONE.SERVICE);
            }

        }

        /// <summary>
        /// Stops at the first device that has no configuration match and a gear accessory type that
        /// is neither empty nor "UnknownDevice". For example, a type "X" with zero matches sets the
        /// flag, while an empty type is skipped.
        /// </summary>
        private void CheckAppUpdate()
        {
            foreach (IDevice device in devices)
            {
                List<DeviceConfiguration> matches = deviceConfigurationProvider.GetConfiguration(device);
                GearAccessory gear = new GearAccessory(device);
                if (matches.Count == 0 && !String.IsNullOrEmpty(gear.GetGearAccessoryType()) && gear.GetGearAccessoryType() != "UnknownDevice")
                {
                    this.AppOutOfDate = true;
                    break;
                }
            }

        }

        /*
         * save device profiles to registry file
         */
        private void SaveDevicePropertiesToRegistry(IDevice device)
        {
            // Copies the Bluetooth capability's properties into the registry under the device's
            // Bluetooth address. Any exception is traced and the rest is skipped.
            try
            {
                GearAccessory gearAccessory = new GearAccessory(device);

                if (gearAccessory.BluetoothCapability != null)
                {
                    string btAddress = null;

                    btAddress = gearAccessory.GetBluetoothAddress();

                    // read all properties from bluetooth capability and flushing into registry file
                    // we don't need to take care about our device specific properites since we are doing this to instantiate device object
                    var properties = gearAccessory.BluetoothCapability.Properties.ToList();
                    foreach (var pair in properties)
                    {
                        // Keys with the "bt-" or "ble-" prefix are not written. For example,
                        // "bt-device-mac-address" is skipped and "DeviceType" is written.
                        if (!pair.Key.StartsWith("bt-")
                            && !pair.Key.StartsWith("ble-"))
                        {
                            this.registryManager.SetDeviceProperty(btAddress, pair.Key, pair.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace(ex.Message, Nokia.DeviceHub.Common.TRACE_ZONE.UTIL);
            }
        }

        /// <summary>
        /// Merges properties from the property service into the device's Bluetooth capability. It
        /// then corrects the device type and class of device, and may start a location update.
        /// Errors are traced and not thrown.
        /// </summary>
        private void UpdateBluetoothCapability(IDevice device)
        {
            try
            {
                GearAccessory gearAccessory = new GearAccessory(device);

                if (gearAccessory.BluetoothCapability != null)
                {
                    string btAddress = null;

                    btAddress = gearAccessory.GetBluetoothAddress();

                    var btProperties = devicePropertyService.GetDeviceProperties(btAddress);

                    if (btProperties.ContainsKey(DevicePropertyType.DeviceType))
                    {
                        string deviceType = btProperties[DevicePropertyType.DeviceType];
                        // When the service only reports "UnknownDevice" and the capability already
                        // has a DeviceType, that service entry is dropped so the merge below keeps
                        // the existing type.
                        if (deviceType == "UnknownDevice" && gearAccessory.BluetoothCapability.Properties.ContainsKey("DeviceType"))
                        {
                            btProperties.Remove(DevicePropertyType.DeviceType);
                        }
                    }

                    // Service values overwrite capability properties under the enum member's name
                    // as the key.
                    foreach (DevicePropertyType key in btProperties.Keys)
                    {
                        gearAccessory.BluetoothCapability.Properties[key.ToString()] = btProperties[key];
                    }

                    // for a normal bluetooth device, reset device type
                    if (!gearAccessory.IsGearAccessory())
                    {
                        // A restype above zero is treated as a successful read. Only then does the
                        // registry value replace DeviceType for a device that is not a gear
                        // accessory.
                        int restype = 0;
                        string deviceType = this.registryManager.ReadStringValue("Software\\OEM\\NOKIA\\NokiaAccessories\\Devices\\" + btAddress, "DeviceType", out restype);
                        if (restype > 0)
                        {
                            gearAccessory.BluetoothCapability.Properties["DeviceType"] = deviceType;
                        }
                    }

                    // Applies only to gear accessories whose stored class of device is the string
                    // "0". In that case the first matching configuration supplies a value, and
                    // only if that value is non-zero.
                    if (gearAccessory.IsGearAccessory() && 
                        gearAccessory.BluetoothCapability.Properties.ContainsKey("bt-device-ClassOfDevice") && 
                        gearAccessory.BluetoothCapability.Properties["bt-device-ClassOfDevice"] == "0")
                    {
                        DeviceConfiguration configuration = deviceConfigurationProvider.GetConfiguration(device).FirstOrDefault();
                        if (configuration != null)
                        {
                            if (configuration.Info.ClassOfDevice != 0)
                            {
                                // set values to registry
                                int deviceMajor = 0, deviceMinor = 0, serviceMajor = 0;
                                // ResolveCOD returns its outputs in the order device major,
                                // service major, device minor. The ClassOfDeviceType constructor
                                // below takes device major, device minor, service major.
                                this.bluetoothRegManager.ResolveCOD(
                                                                    configuration.Info.ClassOfDevice, out deviceMajor, out serviceMajor,
                                                                    out deviceMinor);
                                // construct down level values
                                ClassOfDeviceType codType = new ClassOfDeviceType(deviceMajor, deviceMinor, serviceMajor);


                                // update new properties
                                gearAccessory.BluetoothCapability.Properties["bt-device-ClassOfDevice"] =
                                    configuration.Info.ClassOfDevice.ToString();
                                gearAccessory.BluetoothCapability.Properties["bt-device-major"] =
                                    codType.DeviceMajor.ToString();
                                gearAccessory.BluetoothCapability.Properties["bt-device-minor"] = codType.DeviceMinor;
                                // Adds the name of each service-class flag set in the resolved
                                // service major to Services. If Services is null, nothing is
                                // added.
                                foreach (object service in Enum.GetValues(typeof (ClassOfDeviceType.ClassOfServiceMajorType)))
                                {
                                    if (codType.ServiceMajor.HasFlag((ClassOfDeviceType.ClassOfServiceMajorType) service) &&
                                        gearAccessory.BluetoothCapability.Services != null)
                                    {
                                        gearAccessory.BluetoothCapability.Services.Add(service.ToString());
                                    }
                                }

                                // create fake bluetooth object to detect device type
                                BluetoothDevice fakeDevice = new BluetoothDevice();
                                // The detector is given an object that carries only the class of
                                // device, so the detected type comes from that value alone.
                                fakeDevice.ClassOfDevice = codType;
                                device.Type = typeDetector.DetectDeviceType(fakeDevice);
                            }
                        }
                    }

                    // update location data
                    try
                    {
                        // A last-seen location source of "0" starts an update for this one device.
                        // This inner try traces its own failure so it does not reach the outer
                        // handler.
                        if (gearAccessory.BluetoothCapability.Properties.ContainsKey(DevicePropertyType.LastSeenLocationSource.ToString()) &&
                            gearAccessory.BluetoothCapability.Properties[DevicePropertyType.LastSeenLocationSource.ToString()] == "0")
                        {
                            locationUpdater.Update(device);
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace("inner exception=" + e.Message, TRACE_ZONE.UTIL);
                    }
                }
            }
            catch (Exception e)
            {
                Tracer.Trace("outter exception=" + e.Message, TRACE_ZONE.UTIL);
            }
        }

        /// <summary>
        /// Holds the remembered list's lock while each device is merged and then told it changed.
        /// </summary>
        private void UpdateDeviceProperties()
        {
            lock (devices.SyncRoot)
            {
                foreach (IDevice device in devices)
                {
                    UpdateBluetoothCapability(device);
                    device.TriggerSelfChanged();
                }
            }
        }

        /// <summary>
        /// Only Connected or Encounterd nearby devices are refreshed; all others keep their current
        /// properties.
        /// </summary>
        private void UpdateNearbyDeviceProperties()
        {
            lock (nearbyDevices.SyncRoot)
            {
                foreach (IDevice device in nearbyDevices)
                {
                    if (device.Status == AvailabilityStatusType.Connected || device.Status == AvailabilityStatusType.Encounterd)
                    {
                        UpdateBluetoothCapability(device);
                        device.TriggerSelfChanged();
                    }
                }
            }
        }

        /// <summary>
        /// The event arguments are not used. Any property change refreshes both lists and the
        /// location data on the dispatcher.
        /// </summary>
        void DevicePropertyService_DevicePropertiesChanged(object sender, DevicePropertiesChangedEventArgs e)
        {
            dispatcher.BeginInvoke
            (
                 (
                     () =>
                     {
                         UpdateDeviceProperties();
                         UpdateNearbyDeviceProperties();
                         locationUpdater.Update(devices);
                     }
                 )
            );
        }

        /// <summary>
        /// Removes only nearby devices whose sole capability carries a Bluetooth MAC address. A
        /// device with that capability plus a second one stays.
        /// </summary>
        private void RemoveNearbyBluetoothDevices()
        {
            lock (nearbyDevices.SyncRoot)
            {
                List<IDevice> devicesToRemove = new List<IDevice>();
                // Do not remove devices that has been connected, only remove bluetooth only devices
                foreach (IDevice device in nearbyDevices)
                {
                    ICapability btCap = device.Capabilities.Where(c => c.Properties.ContainsKey("bt-device-mac-address")).FirstOrDefault();
                    if (btCap != null && device.Capabilities.Count == 1)
                    {
                        devicesToRemove.Add(device);
                    }
                }

                // Removal happens in a second loop because changing the list while enumerating it
                // would break the first loop.
                foreach (IDevice device in devicesToRemove)
                {
                    nearbyDevices.RemoveItem(device);
                }
            }
        }

        /// <summary>
        /// Turning the radio off prunes the nearby list. Turning it on resyncs only when the last
        /// sync did not succeed and none is running.
        /// </summary>
        void BluetoothService_BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            if (e.State == RADIO_STATE.RADIO_TURNED_OFF)
            {
                dispatcher.BeginInvoke(() => RemoveNearbyBluetoothDevices());
            }
            else if (e.State == RADIO_STATE.RADIO_TURNED_ON)
            {
                if (deviceSyncSucceeded == false)
                {
                    if (isSynchingDevices == false)
                    {
                        ReSyncBluetoothDevices();
                    }
                }
            }
        }

        // this is kind of complex, it will sync to memory-presisted device list
        private async Task<bool> SyncDevices(DeviceList deviceList, DeviceList removedDevices)
        {
            // Returns true when the sync call finished without throwing, even if it reported
            // failure. That reported result goes to deviceSyncSucceeded instead.
            bool syncSucceeded = false;

            if (isSynchingDevices == true)
            {
                return syncSucceeded;
            }
            isSynchingDevices = true;
            try
            {
                deviceSyncSucceeded = await this.bluetoothDeviceSync.SyncBluetoothDevices(deviceList, removedDevices);
                syncSucceeded = true;
            }
            catch (Exception e)
            {
                Tracer.Trace(e.Message, TRACE_ZONE.UTIL);
            }
            finally
            {
                isSynchingDevices = false;
            }
            return syncSucceeded;
        }

        /// <summary>
        /// Repeats the sync, deleted-device notification, status refresh, property update and
        /// location update from RefreshDevices. It does not signal SyncBtDevicesFinished, save,
        /// merge nearby devices or check for app updates.
        /// </summary>
        private void ReSyncBluetoothDevices()
        {
            DeviceList deletedDevices = new DeviceList();

            // need to execute this on the UI thread!
            dispatcher.BeginInvoke
            (
                async () =>
                {
                    await this.SyncDevices(this.devices, deletedDevices);

                    NotifyDeletedDevice(deletedDevices);

                    await this.backingObjectStore.RefreshDeviceStatuses();

                    // give this device properties update at the end
                    UpdateDeviceProperties();

                    await this.locationUpdater.Update(this.devices);
                }
            );
        }

        /// <summary>
        /// Raises DeviceRemovedEvent once per deleted device, with false as the second argument.
        /// With no subscribers, nothing happens.
        /// </summary>
        private void NotifyDeletedDevice(DeviceList deletedDevices)
        {
            foreach (IDevice device in deletedDevices)
            {
                if (this.DeviceRemovedEvent != null)
                {
                    this.DeviceRemovedEvent(this, new DeviceRemovedEventArgs(device, false));
                }
            }
        }

        /// <summary>
        /// Each override calls the base list first, so the device is already in or out of the list
        /// when the manager is told.
        /// </summary>
        public class MyDeviceList : DeviceList
        {
            DeviceManager deviceManager;

            public MyDeviceList(DeviceManager inDeviceManager)
            {
                deviceManager = inDeviceManager;
            }

            public override void RemoveItem(IDevice device)
            {
                base.RemoveItem(device);
                deviceManager.DeviceRemoved(device);
            }

            protected override void InsertItem(int index, IDevice item)
            {
                base.InsertItem(index, item);
                deviceManager.DeviceAdded(item);
            }
        }
    }
}
