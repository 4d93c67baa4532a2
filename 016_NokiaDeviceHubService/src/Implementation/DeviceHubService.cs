/*
 * Presents one device-hub facade that hands work to injected helpers. The registry helper supplies
 * device lists and stored properties. The Bluetooth service takes property writes, unpairing,
 * radio control and version queries. Separate helpers handle peer lookup, pairing and connections.
 * Changes reported by the registry helper are raised again as DevicePropertiesChanged with no
 * details, so listeners must re-read what they need. Load registers the server, adjusts two
 * service settings and creates a BLE operation if none exists; Unload unregisters and releases it;
 * Dispose releases the helpers. Most wrappers catch exceptions and report false, an empty string
 * or a zero version instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Linq;
using System.Threading.Tasks;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Service;

namespace Nokia.DeviceHub.Service.Implementation
{
    public class DeviceHubService : IDeviceHubService
    {
        /// <summary>
        /// Receives most state-changing calls; where its integer status is checked, only
        /// ServiceDefinitions.SUCCESS counts as success. Dispose sets it to null.
        /// </summary>
        private IDeviceHubBluetoothService service;
        private IDeviceRegistryHelper deviceRegistryHelper = null;
        private IPropertyValueValidator propertyValidator = null;
        private ILastFoundAtPropParser lastFoundParser = null;
        private IPairingHelper bluetoothHelper = null;
        private IBluetoothDeviceDiscovery discoveryHelper = null;
        private IPeerFinder peerFinder;
        private IBluetoothConnection connectionHelper = null;
        private Nokia_DeviceHub_ServiceWinPRT.IServiceSettings serviceSettings;

        /// <summary>
        /// Injected or created by Load, then disposed and cleared by Unload, so each Load after an
        /// Unload builds a fresh instance.
        /// </summary>
        private IBLEOperation m_BLEOperation = null;
        private IAppState m_appState = null;

        public DeviceHubService(Nokia_DeviceHub_ServiceWinPRT.IServiceSettings inServiceSettings,
                                IDeviceRegistryHelper inDeviceRegistryHelper,
                                IPropertyValueValidator inPropertyValidator,
                                ILastFoundAtPropParser inLastFoundParser,
                                IPairingHelper inPairingHandler,
                                IBluetoothDeviceDiscovery discoveryHelper,
                                IPeerFinder inPeerFinder,
                                IBluetoothConnection inConnectionHelper,
                                IBLEOperation inBLEOperation,
                                IDeviceHubBluetoothService service,
                                IAppState appState)
        {
            this.serviceSettings = inServiceSettings;
            this.discoveryHelper = discoveryHelper;
            this.service = service;
            this.peerFinder = inPeerFinder;
            this.bluetoothHelper = inPairingHandler;
            this.propertyValidator = inPropertyValidator;
            this.deviceRegistryHelper = inDeviceRegistryHelper;
            this.lastFoundParser = inLastFoundParser;
            this.connectionHelper = inConnectionHelper;
            this.m_BLEOperation = inBLEOperation;
            this.m_appState = appState;

            // With the DeviceRegistryHelper shown here, adding this handler starts its 500 ms
            // polling timer, so registry polling begins as soon as this object is constructed.
            this.deviceRegistryHelper.DeviceRegistryChanged += DeviceRegistryChanged;
            this.peerFinder.InitialBluetoothStateEvent += PeerFinderInitialBluetoothState;
        }

        /// <summary>
        /// Passes on the radio state the peer finder reports at start-up, so the Bluetooth service
        /// knows whether the radio was already on.
        /// </summary>
        private void PeerFinderInitialBluetoothState(object sender, InitialBluetoothStateEventArgs e)
        {
            service.SetInitialRadioState(e.Enabled);
        }

        /// <summary>
        /// Private backing delegate; the public event's add and remove only combine handlers into
        /// it, which lets DeviceRegistryChanged raise it.
        /// </summary>
        private event DevicePropertiesChangedEventHandler DevicePropertiesChangedEvent;
        public event DevicePropertiesChangedEventHandler DevicePropertiesChanged
        {
            add { DevicePropertiesChangedEvent += value; }
            remove { DevicePropertiesChangedEvent -= value; }
        }

        /// <summary>
        /// With DeviceRegistryHelper this runs on its timer callback; WipeRegistryLocationData also
        /// calls it directly. With no subscribers nothing happens, and the event args carry no
        /// data.
        /// </summary>
        private void DeviceRegistryChanged(object sender, DeviceRegistryChangedEventArgs e)
        {
            if (DevicePropertiesChangedEvent != null)
            {
                DevicePropertiesChangedEvent(this, new DevicePropertiesChangedEventArgs());
            }
        }

        #region Start/Stop Services

        /// <summary>
        /// Registers the app with the Bluetooth service before telling the discovery helper that
        /// the service has started.
        /// </summary>
        public void ServiceLoaded()
        {
            this.service.RegisterApp();
            discoveryHelper.ServiceStarted();
        }
        #endregion

        public IBluetoothDeviceDiscovery DiscoveryHelper
        {
            get { return this.discoveryHelper; }
        }

        public IDeviceHubBluetoothService BluetoothService
        {
            get { return service; }
        }

        /// <summary>
        /// Returns true only when three things hold: the peer list was read, the device has a
        /// non-empty peer-format address, and no returned peer has that address. If
        /// FindAllPeersAsync throws, the result is false, so a failed lookup reads as "no pairing
        /// needed".
        /// </summary>
        public async Task<bool> PairingRequired(IDevice device)
        {
            IReadOnlyList<IPeerInformation> peers = null;
            try
            {
                peers = await this.peerFinder.FindAllPeersAsync();
            }
            catch
            {
                return false;
            }

            GearAccessory gearDevice = new GearAccessory(device);
            string bluetoothAddress = gearDevice.GetBluetoothAddressPeerFormat();

            // Plain string equality, so case and separators must match exactly what
            // GetBluetoothAddressPeerFormat produces.
            bool deviceFound = peers.Any(p => p.MacAddress == bluetoothAddress);

            if (bluetoothAddress == string.Empty || deviceFound)
                return false;

            return true;
        }

        public Version GetOBAVersion()
        {
            return new Version(0, 0, 0, 0);
        }

        /// <summary>
        /// The service string is normalized by TrimVersion before parsing. A null or blank string,
        /// a string Version cannot parse, or any exception from the service gives 0.0.0.0.
        /// </summary>
        public Version GetServiceVersion()
        {
            Version version = new Version(0, 0, 0, 0);

            try
            {
                string versionStr = service.GetServiceVersion();
                Tracer.Trace("svc version=" + versionStr);
                if (!string.IsNullOrWhiteSpace(versionStr))
                {
                    return new Version(TrimVersion(versionStr));
                }
            }
            catch { }

            return version;
        }

        public bool IsPairing
        {
            get { return this.bluetoothHelper.IsPairing; }
        }

        public bool IsDiscovering
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the service's status code unchanged; callers must check it themselves.
        /// </summary>
        public int LaunchUri(string uri)
        {
            return service.LaunchUri(uri);
        }

        public int SetTriggerExtension(string extension)
        {
            return service.SetTriggerExtension(extension);
        }

        /// <summary>
        /// Any exception while reading IsRunning is reported as not running.
        /// </summary>
        public bool IsServiceRunning()
        {
            try
            {
                return service.IsRunning;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Goes through SetDeviceProperty, so the value "1" is validated for the
        /// ResetFactorySetting name and any failure returns false.
        /// </summary>
        public bool ResetFactorySettings(string bluetoothAddress)
        {
            return this.SetDeviceProperty(bluetoothAddress, DevicePropertyType.ResetFactorySetting.ToString(), "1");
        }

        public bool SetDeviceProperty(string bluetoothAddress, string propertyName, string propertyValue)
        {
            try
            {
                // The validator runs first, and its output, not the raw value, is what gets sent.
                // A validator exception is caught like a service one. The result is true only for
                // the SUCCESS code 0.
                return service.SetDeviceProperty(bluetoothAddress, propertyName, this.propertyValidator.Validate(propertyName, propertyValue)) == ServiceDefinitions.SUCCESS;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Reads the device's whole property set, then picks one entry. The name must parse as a
        /// DevicePropertyType. Unknown names and absent properties give an empty string. Because
        /// the registry helper drops blank values, a blank value and a missing one look the same.
        /// </summary>
        public string GetDeviceProperty(string bluetoothAddress, string propertyName)
        {
            Dictionary<DevicePropertyType, string> properties = deviceRegistryHelper.GetDeviceProperties(bluetoothAddress);

            DevicePropertyType paramType = DevicePropertyType.Unknown;
            if (Enum.TryParse<DevicePropertyType>(propertyName, out paramType) &&
                properties.ContainsKey(paramType))
            {
                return properties[paramType];
            }

            return string.Empty;
        }

        public Dictionary<DevicePropertyType, string> GetDeviceProperties(string bluetoothAddress)
        {
            return deviceRegistryHelper.GetDeviceProperties(bluetoothAddress);
        }

        /// <summary>
        /// Reads each device's properties separately, so there is one registry read per device. A
        /// device without a DeviceName is listed as "Unknown".
        /// </summary>
        public List<ServiceDevice> GetConnectedDevices()
        {
            List<ServiceDevice> retval = new List<ServiceDevice>();

            IEnumerable<string> devices = this.deviceRegistryHelper.GetDevices();
            Dictionary<DevicePropertyType, string> properties;
            string name;
            string isConnected;
            foreach (string device in devices)
            {
                properties = this.deviceRegistryHelper.GetDeviceProperties(device);
                name = "Unknown";

                if (properties.ContainsKey(DevicePropertyType.DeviceName))
                {
                    name = properties[DevicePropertyType.DeviceName];
                }
                // check is the device connected
                if (properties.TryGetValue(DevicePropertyType.IsProtocolConnected, out isConnected) && isConnected == "1")
                    retval.Add(new ServiceDevice { BluetoothAddress = device, Name = name, Properties = properties });
            }

            return retval;
        }

        /// <summary>
        /// Same walk as GetConnectedDevices without the connection filter; each entry keeps the
        /// full property dictionary read for that device.
        /// </summary>
        public List<ServiceDevice> GetDevices()
        {
            List<ServiceDevice> retval = new List<ServiceDevice>();

            IEnumerable<string> devices = this.deviceRegistryHelper.GetDevices();
            Dictionary<DevicePropertyType, string> properties;
            string name;
            foreach (string device in devices)
            {
                properties = this.deviceRegistryHelper.GetDeviceProperties(device);
                name = "Unknown";

                if (properties.ContainsKey(DevicePropertyType.DeviceName))
                {
                    name = properties[DevicePropertyType.DeviceName];
                }

                retval.Add(new ServiceDevice { BluetoothAddress = device, Name = name, Properties = properties });
            }

            return retval;
        }

        public void SetPairingCallback(IDevicePairedCallback devicePairedCallback)
        {
            this.bluetoothHelper.SetCallback(devicePairedCallback);
        }

        /// <summary>
        /// Refuses to start a second pairing while the helper reports one in progress, returning
        /// false without calling the helper.
        /// </summary>
        public bool PairDevice(IDevice device)
        {
            if (!this.bluetoothHelper.IsPairing)
            {
                return this.bluetoothHelper.PairDevice(device);
            }

            Tracer.Trace("Already pairing");
            return false;
        }

        /// <summary>
        /// Exceptions are traced and swallowed, so the caller cannot tell whether the unpair took
        /// effect.
        /// </summary>
        public void UnpairDevice(string bluetoothAddress)
        {
            try
            {
                service.UnpairDevice(bluetoothAddress);
            }
            catch (Exception ex)
            {
                Tracer.Trace("UnpairDevice failed " + ex.Message);
            }
        }

        public void AcceptPairing(int accept, string pinCode)
        {
            bluetoothHelper.AcceptPairing(accept, pinCode);
        }

        /// <summary>
        /// Runs the cancellation on a thread-pool task and returns at once. The caller is not
        /// blocked but does not learn when cancellation has finished.
        /// </summary>
        public void CancelPairing()
        {
            Task.Factory.StartNew(() =>
                {
                    this.bluetoothHelper.CancelPairing();
                });
        }

        #region Discovery Operations

        /// <summary>
        /// Stored in the registry through the helper's GPS tracking flag rather than in this
        /// object.
        /// </summary>
        public bool IsLocationUsageEnabled
        {
            get 
            { 
                return this.deviceRegistryHelper.IsGPSTrackingEnabled; 
            }
            set
            {
                // Writes only on a real change. Turning tracking off also strips stored
                // coordinates from every device; turning it on restores nothing.
                if (value != this.deviceRegistryHelper.IsGPSTrackingEnabled)
                {
                    this.deviceRegistryHelper.IsGPSTrackingEnabled = value;
                    if (!value)
                    {
                        this.WipeRegistryLocationData();
                    }
                }
            }
        }

        public void StartDiscovery(IDeviceFoundCallback deviceFoundCallback)
        {
            throw new NotSupportedException();
        }

        public void StopDiscovery()
        {
            throw new NotSupportedException();
        }
        #endregion

       
        public int PrepareForUnload()
        {
            return service.PrepareForUnload();
        }

        public bool ReadyForUnload()
        {
            return true;
        }

        public bool LockServiceForUpdate()
        {
            return true;
        }

        public bool UnlockServiceForUse()
        {
            return true;
        }

        /// <summary>
        /// Connection callbacks, status, the connecting device and connect/disconnect calls all go
        /// straight to the connection helper.
        /// </summary>
        public  void SetCallback(IDeviceConnectionCallback callback)
        {
            this.connectionHelper.SetCallback(callback);
        }

        public ConnectionStateType Status
        {
            get
            {
                return this.connectionHelper.Status;
            }
        }

        public IDevice ConnectingDevice
        {
            get
            {
                return this.connectionHelper.ConnectingDevice;
            }
        }

        public bool Connect(IDevice device)
        {
            return this.connectionHelper.Connect(device);
        }

        public bool Disconnect(IDevice device)
        {
            return this.connectionHelper.Disconnect(device);
        }

        public bool EnableBluetoothRadio(bool flag)
        {
            // Starts at -1, so if the service call throws, the method returns false. Non-success
            // codes are traced before returning false.
            int hr = -1;

            try
            {
                hr = service.EnableBluetoothRadio(flag);
                if (hr != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace("EnableBluetoothRadio failed " + hr);
                }
            }
            catch (Exception ex)
            {
                Tracer.Trace("Exception when EnableBluetoothRadio " + ex.Message);
            }

            return hr == ServiceDefinitions.SUCCESS;
        }

        public async Task<bool> IsBluetoothEnabled()
        {
            return await this.peerFinder.IsBluetoothEnabled();
        }

        /// <summary>
        /// Registers the server, then forces force-launch off and listen-on-startup on, writing
        /// each setting only when its current value differs.
        /// </summary>
        public void Load()
        {
            this.service.RegisterServer();

            // Force launch is added in WP8.1 Denim. Reseting the settings for 
            // debugging DevUI version. Force launch is needed for production
            // accessory as GearAccessory service has to start corresponding
            // application if its not already running.
            if (this.serviceSettings.GetApplicationForceLaunchValue() != Nokia_DeviceHub_ServiceWinPRT.SettingValue.Off)
            {
                this.serviceSettings.SetApplicationForceLaunchEnabled(false);
            }

            if (this.serviceSettings.GetServiceListenOnStartupValue() != Nokia_DeviceHub_ServiceWinPRT.SettingValue.On)
            {
                this.serviceSettings.SetServiceListenOnStartupEnabled(true);
            }

            // Kept if injected or left over from an earlier Load; otherwise built from this
            // service and the app state.
            if (m_BLEOperation == null)
                m_BLEOperation = new MyrskyBLEOperation(this.service, this.m_appState);
        }

        /// <summary>
        /// Unregisters the server before disposing the BLE operation; clearing the field lets the
        /// next Load create a new one.
        /// </summary>
        public void Unload()
        {
            this.service.UnregisterServer();

            if (m_BLEOperation != null)
                m_BLEOperation.Dispose();
            m_BLEOperation = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases, in this order, the pairing helper, the connection helper, the BLE operation
        /// and the Bluetooth service. A single try covers all four, so an exception from any
        /// Dispose is traced and the remaining releases are skipped. The pairing helper, connection
        /// helper and service fields are nulled, so a repeated call skips them.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                try
                {
                    if (bluetoothHelper != null)
                    {
                        bluetoothHelper.Dispose();
                        bluetoothHelper = null;
                    }

                    if (connectionHelper != null)
                    {
                        connectionHelper.Dispose();
                        connectionHelper = null;
                    }

                    if (m_BLEOperation != null)
                    {
                        m_BLEOperation.Dispose();
                    }

                    if (service != null)
                    {
                        service.Dispose();
                        service = null;
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Trace(ex.Message, TRACE_ZONE.SERVER);
                }
            }
        }

        /// <summary>
        /// For each device whose LastFoundAt holds a coordinate the parser recognizes, writes back
        /// the value with the coordinate removed. Listeners get one change notification, and only
        /// if at least one device was rewritten.
        /// </summary>
        private void WipeRegistryLocationData()
        {
            IEnumerable<string> devices = this.deviceRegistryHelper.GetDevices();
            bool updatedSomething = false;
            Dictionary<DevicePropertyType, string>  properties;
            string lastFoundAt;
            foreach (string device in devices)
            {
                properties = this.deviceRegistryHelper.GetDeviceProperties(device);
                if (properties.ContainsKey(DevicePropertyType.LastFoundAt) &&
                    lastFoundParser.GetGeocoordinate(properties[DevicePropertyType.LastFoundAt]) != null)
                {
                    lastFoundAt = lastFoundParser.RemoveGeoCoordinateFrom(properties[DevicePropertyType.LastFoundAt]);
                    deviceRegistryHelper.SetDevPropToReg(device, DevicePropertyType.LastFoundAt, lastFoundAt);
                    updatedSomething = true;
                }
            }

            if (updatedSomething)
            {
                this.DeviceRegistryChanged(this, new DeviceRegistryChangedEventArgs());
            }
        }

        private string TrimVersion(string ver)
        {
            return ver.Replace(',', '.').Replace(" ", string.Empty);
        }
    }
}
