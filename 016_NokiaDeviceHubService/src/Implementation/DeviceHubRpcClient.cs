using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;
using Nokia.DeviceHub.Common;
using Nokia_DeviceHub_AppRpcServer;
using NokiaDeviceHubBtcmWinPRT;

namespace Nokia.DeviceHub.Service.Implementation
{
    /// <summary>
    /// Implementation of RPC client and service that interface to Bluetooth service,
    /// provides availability and discovery of Bluetooth radio and peripherals including GATT support.
    /// </summary>
    public partial class DeviceHubRpcClient : IApplicationCallback, IDeviceHubBluetoothService, IDeviceHubServiceComponent, IDisposable, IBluetoothCallback
    {
        private IDeviceHubServiceComponent client;
        private IDeviceHubServerComponent server;
        private IBtcmHandler btcmHandler = null;
        private static DeviceHubRpcClient self=null;

        /// <summary>
        /// Event fired when pairing an accessory has succeeded/failed or user canceled the operation
        /// </summary>
        public event PairingFinishedEvent PairingFinishedEvent;

        /// <summary>
        /// Event fired for outgoing device pairings which require phone user to confirm if pin code received from pairing device
        /// matches the presented pin code.
        /// </summary>
        public event PairingPinCodeMatchRequiredEvent PairingPinCodeMatchRequiredEvent;

        /// <summary>
        /// Event fired for incoming device pairings, which require phone user
        /// to confirm if pin code received from inconing pairing device 
        /// matches the presented pin code
        /// </summary>
        public event PairingPinCodeMatchRequiredEvent IncomingPairingPinCodeMatchRequiredEvent;

        /// <summary>
        /// Event fired for outgoing device pairings, which require phone user
        /// to enter the pin code received from pairing device
        /// </summary>
        public event PairingPinCodeRequiredEvent PairingPinCodeRequiredEvent;

        /// <summary>
        /// Event fired for incoming device pairings, which require phone user
        /// to enter the pin code received from pairing device
        /// </summary>
        public event PairingPinCodeRequiredEvent IncomingPairingPinCodeRequiredEvent;


        /// <summary>
        ///  Event fired when the bluetooth radio state changes. For example bluetooth state
        ///  may change from OFF to ON after a successful call to IBluetoothService.EnableBluetoothRadio. 
        /// </summary>
        public event BluetoothRadioStateChangedEvent BluetoothRadioStateChangedEvent;

        /// <summary>
        /// Event fired when a device state changes.
        /// </summary>
        public event DeviceStateChangedEvent DeviceStateChangedEvent;

        /// <summary>
        /// Event fired when a service profile (SPP, HID, GATT) state changes for a device
        /// </summary>
        public event ProfileConnectionChangedEvent ProfileConnectionChangedEvent;

        /// <summary>
        /// Event fired when service initialization is complete. 
        /// </summary>
        public event InitializationCompleteEvent InitializationCompleteEvent;

        /// <summary>
        /// Event when BLE advertising data changed for hosted device.
        /// </summary>
        public event AdvertisingDataChangedEvent AdvertisingDataChangedEvent;

        /// <summary>
        /// Event when BLE signal strength changed for hosted device.
        /// </summary>
        public event SignalStrengthChangedEvent SignalStrengthChangedEvent;

        /// <summary>
        /// Event for BLE transactions that do not have specific events.
        /// </summary>
        public event BLEOperationEvent BLEOperationEvent;

        /// <summary>
        /// Is bluetooth changing.
        /// </summary>
        public bool IsBluetoothChanging { get; private set; }

        /// <summary>
        /// Is bluetooth enabled.
        /// </summary>
        public bool IsBluetoothEnabled { get; private set; }

        /// <summary>
        /// Is registered.
        /// </summary>
        public bool IsRegistered { get; private set; }

        /// <summary>
        /// Is discovering.
        /// </summary>
        public bool IsDiscovering { get; private set; }

        /// <summary>
        /// Is discoverable.
        /// </summary>
        public bool IsDiscoverable { get; private set; }

        /// <summary>
        /// Is incoming pairing enabled.
        /// </summary>
        public bool IsIncomingPairingEnabled { get; private set; }

        /// <summary>
        /// Is running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                // Treats a service that answers with any non-empty version string as running;
                // GetServiceVersion returns an empty string on any exception, so an unreachable
                // service reads as not running.
                return GetServiceVersion() != string.Empty;
            }
        }

        #region factory methods

        /// <summary>
        /// A factory to get the singleton
        /// </summary>
        /// <returns>a new or preexisting singleton</returns>
        public static DeviceHubRpcClient FactoryGetInstance()
        {
            // Lazily creates the shared instance. The check is not locked, so two threads calling
            // at once can each construct an instance and the last one assigned wins.
            if (null == self)
            {
                NokiaDeviceHubBtcmWinPRT.Factory btcmFactory = new NokiaDeviceHubBtcmWinPRT.Factory();
                // The public constructor remains available, so other instances can exist alongside
                // this one.
                self = new DeviceHubRpcClient(new DeviceHubRpcClientComponent(), new DeviceHubRpcServerComponent(), btcmFactory.GetBtcmHandler());
            }
            return self;
        }

        /// <summary>
        /// A ctor for unit test
        /// </summary>
        /// <param name="client">an RPC client</param>
        /// <param name="server">an RPC server</param>
        /// <param name="btcmHandler">the Bluetooth Core Manager implementation</param>
        public DeviceHubRpcClient(IDeviceHubServiceComponent client, IDeviceHubServerComponent server, IBtcmHandler btcmHandler)
        {
            this.client = client;
            this.server = server;
            this.btcmHandler = btcmHandler;
        }

        /// <summary>
        /// Initial radio state simulation used in the Emulator because BTCM is not available
        /// </summary>
        /// <param name="enabled">what state is set</param>
        public void SetInitialRadioState(bool enabled)
        {
            // Overrides the enabled flag directly without raising BluetoothRadioStateChangedEvent.
            IsBluetoothEnabled = enabled;
        }

        #endregion
        #region non - RPC methods

        /// <summary>
        /// Stop device discovery.
        /// </summary>
        public void StopDiscovery()
        {
            // Discovery through the BTCM handler is separate from the RPC service; device results
            // reach this object through its IBluetoothCallback implementation.
            btcmHandler.Stop();
        }


        /// <summary>
        /// Start the device discovery at a small scan interval, which gives an optimal power consumption.
        /// </summary>
        public void StartDiscovery()
        {
            // Passes this instance as the callback target for discovery results.
            btcmHandler.Start(this);
        }
        #endregion

        #region IBluetoothService methods

        /// <summary>
        /// Accept the pairing with the given pin code for an incoming or outgoing pairing request. 
        /// For an outgoing pairing request if pin code matched the remote pin code displayed during outgoing request. 
        /// For an incoming pairing request confirm if the phone can accept the remote pin code displayed during incoming request.
        /// </summary>
        /// <param name="accept">Yes is 1, No is 0</param>
        /// <param name="pinCode">The pin code for a request</param>
        public int AcceptPairing(int accept, string pinCode)
        {
            // -11 is returned when the RPC call throws, so callers see a non-zero failure code
            // even though no service result exists. The same convention holds in the methods below
            // that start from -11.
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                // Zero means success; any other value is passed back unchanged after being traced.
                retval = client.AcceptPairing(accept, pinCode);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Connect to the device with quiet given address. First, the pair with
        /// the device must have been established with a call to the pairBtDevice.
        /// </summary>
        /// <param name="address">device address</param>
        public int ConnectDevice(string address)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.ConnectDevice(address);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Disconnect from the remote bluetooth service.
        /// </summary>
        /// <param name="address">device address</param>
        public int DisconnectDevice(string address)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.DisconnectDevice(address);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Enables/disables bluetooth radio depending on the value of the parameter
        /// </summary>
        /// <param name="enable">true to enable bluetooth, false to disable</param>
        public int EnableBluetoothRadio(bool enable)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.EnableBluetoothRadio(enable);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                // Unlike the sibling methods, this trace omits the method name.
                Tracer.Trace("Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Returns version information about the bluetooth service in a guid (Major.Minor)
        /// </summary>
        public string GetServiceVersion()
        {
            try
            {
                return client.GetServiceVersion();
            }
            catch (Exception e)
            {
                Tracer.Trace("Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return string.Empty;
        }

        /// <summary>
        /// Launches an app according to given URI.
        /// uri comlies to spec at http://msdn.microsoft.com/en-us/library/windowsphone/develop/jj207008(v=vs.105).aspx
        /// </summary>
        /// <param name="uri">uri conforming to http://msdn.microsoft.com/en-us/library/windowsphone/develop/jj207008(v=vs.105).aspx</param>
        public int LaunchUri(string uri)
        {
            try
            {
                return client.LaunchUri(uri);
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            // Returns -1 on exception, unlike the -11 used by most other methods here, so callers
            // cannot rely on a single failure code.
            return ServiceDefinitions.FAILURE;
        }

        /// <summary>
        /// Set trigger extension
        /// </summary>
        /// <param name="extension">"x_Nokia.DeviceHub.AppRpcServer.DeviceExtension"</param>
        public int SetTriggerExtension(string extension)
        {
            try
            {
                return client.SetTriggerExtension(extension);
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            // Returns -1 on exception, like LaunchUri.
            return ServiceDefinitions.FAILURE;
        }

        /// <summary>
        /// Will return if service has been registrered for incoming pairings
        /// </summary>
        /// <param name="registered">the pairing status</param>
        public int IsIncomingPairingRegistered(out int registered)
        {
            int retval = ServiceDefinitions.MFAIL;
            // Set before the call so the out value is defined as 0 even if the RPC throws.
            registered = 0;
            try
            {
                retval = client.IsIncomingPairingRegistered(out registered);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Create a bond (Pairing) between a local and a remote Bluetooth device.
        /// PairDeviceFinished bluetooth service callback when done
        /// </summary>
        /// <param name="address">the address of the remote device</param>
        public int PairDevice(string address)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.PairDevice(address);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Will register the application to allow incoming pairings 
        /// </summary>
        public int RegisterForIncomingPairing()
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.RegisterForIncomingPairing();
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    // The local flag changes only on a zero result; on failure or exception it
                    // keeps its previous value.
                    IsIncomingPairingEnabled = true;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Set the radio to be in discoverable mode or non-discoverable mode.
        /// SignalSetDiscoverable bluetooth service callback when done
        /// </summary>
        /// <param name="discoverable">set true to be in discoverable mode, false to be in non-discoverable mode.</param>
        public int SetDiscoverable(bool discoverable)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.SetDiscoverable(discoverable);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    // IsDiscoverable follows the request only when the service accepted it; it is
                    // not updated from the later completion callback.
                    IsDiscoverable = discoverable;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Set device to be in discovering (inquiry scan enabled) mode or non-discovering (inquiry scan disabled) mode.
        /// SignalSetDiscovering bluetooth service callback when done.
        /// </summary>
        /// <param name="discovering">set true to be in discovering mode, false to be in non-discovering mode.</param>
        public int SetDiscovering(bool discovering)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.SetDiscovering(discovering);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    // IsDiscovering is set from the request on success, independent of
                    // StartDiscovery and StopDiscovery, which go through the BTCM handler instead.
                    IsDiscovering = discovering;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Remove the bonding to a Bluetooth device
        /// </summary>
        /// <param name="address">the address of the remote device</param>
        public int UnpairDevice(string address)
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.UnpairDevice(address);
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Remove the registration to accept incoming pairing from remote devices. 
        /// </summary>
        public int UnregisterIncomingPairing()
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.UnregisterIncomingPairing();
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    IsIncomingPairingEnabled = false;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Change certain properties of the remote device
        /// </summary>
        /// <param name="macAddress">address of the device</param>
        /// <param name="deviceProperty">PROPERTY_UTC_TIME_SYNC</param>
        /// <param name="deviceValue">max recommended connection time</param>
        /// <returns></returns>
        public int SetDeviceProperty(string macAddress, string deviceProperty, string deviceValue)
        {
            try
            {
                // The service result is returned without tracing a non-zero value; only an
                // exception is logged, and it yields -11.
                return client.SetDeviceProperty(macAddress, deviceProperty, deviceValue);
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return ServiceDefinitions.MFAIL;
        }

        /// <summary>
        /// Register app to be called for callbacks.
        /// </summary>
        public int RegisterApp()
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.RegisterApp();
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    // IsRegistered is also set true by every RadioStateChanged callback, so it may
                    // become true without this method succeeding.
                    IsRegistered = true;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Unregister app to be called for callbacks.
        /// </summary>
        public int UnregisterApp()
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                retval = client.UnregisterApp();
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
                else
                {
                    IsRegistered = false;
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        /// <summary>
        /// Call this method when the app is closing, at which point the RemoteBluetoothService can assume
        /// the app is not returning and can allow another app to register.
        /// </summary>
        public int PrepareForUnload()
        {
            int retval = ServiceDefinitions.MFAIL;
            try
            {
                // Calls UnregisterApp on the service but leaves IsRegistered unchanged, unlike
                // UnregisterApp.
                retval = client.UnregisterApp();
                if (retval != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace(MethodBase.GetCurrentMethod().Name + " failed: " + retval, TRACE_ZONE.RPC);
                }
            }
            catch (Exception e)
            {
                Tracer.Trace(MethodBase.GetCurrentMethod().Name + "Threw an exception: " + e.Message, TRACE_ZONE.RPC);
            }
            return retval;
        }

        #endregion IBluetoothService methods

        #region IBluetoothServiceCallback methods

        /// <summary>
        /// Called when the start or stop discovery is executed from the service. 
        /// </summary>
        /// <param name="deviceAddress">the address of the remote device.</param>
        /// <param name="deviceFriendlyName">the friendly name of the remote device</param>
        /// <param name="classOfDevice">the class of device</param>
        /// <param name="state">0 for device lost, 1 for device found</param>
        public void DeviceStateChanged(string deviceAddress, string deviceFriendlyName, int classOfDevice, DEVICE_STATE state)
        {
            // Handlers run on a thread pool task so that a slow or throwing handler does not block
            // the service callback thread. Ordering between successive events is therefore not
            // guaranteed.
            Task.Factory.StartNew(() =>
            {
                // The null check and the invocation read the field separately, so a handler
                // removed in between can cause a NullReferenceException inside the task.
                if (DeviceStateChangedEvent != null)
                {
                    DeviceStateChangedEvent(this, new DeviceStateChangedEventArgs(deviceAddress, deviceFriendlyName, classOfDevice, state));
                }
            });
        }

        /// <summary>
        /// called when BLE advertising data changed
        /// </summary>
        /// <param name="deviceAddress"> Device address. </param>
        /// <param name="dataLength"> advertising data length. </param>
        /// <param name="data"> advertising data. </param>
        public void AdvertisingDataChanged(string deviceAddress, uint dataLength, byte[] data)
        {
            Task.Factory.StartNew(() =>
            {
                if (AdvertisingDataChangedEvent != null)
                {
                    AdvertisingDataChangedEvent(this, new AdvertisingDataChangedEventArgs(deviceAddress, dataLength, data));
                }
            });
        }

        /// <summary>
        /// called when BLE signal strength changed.
        /// </summary>
        /// <param name="deviceAddress"> Device address. </param>
        /// <param name="strength"> Signal strength for the device. </param>
        public void SignalStrengthChanged(string deviceAddress, int strength)
        {
            Task.Factory.StartNew(() =>
            {
                if (SignalStrengthChangedEvent != null)
                {
                    SignalStrengthChangedEvent(this, new SignalStrengthChangedEventArgs(deviceAddress, strength));
                }
            });
        }

        /// <summary>
        /// called for all other BLE operations
        /// </summary>
        /// <param name="deviceAddress"> Device address. </param>
        /// <param name="mode"> Mode: service, characteristic, etc. </param>
        /// <param name="characteristic"> characteristic ID </param>
        /// <param name="value"> value (characteristic value, ANCS op ID etc.) </param>
        public void BLEOperation(string deviceAddress, int mode, int characteristic, int value)
        {
            // Unlike the other callbacks this one invokes handlers synchronously on the calling
            // thread, so a handler exception propagates back to the caller of BLEOperation.
            if (BLEOperationEvent != null)
            {
                BLEOperationEvent(this, new BLEOperationEventArgs(deviceAddress, mode, characteristic, value));
            }
        }

        /// <summary>
        /// Called when the service has completed its initialization. 
        /// </summary>
        public void InitializationComplete()
        {
            // Traces an empty message, so only the trace zone and any context added by Tracer
            // identify this call.
            Tracer.Trace("", TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (InitializationCompleteEvent != null)
                {
                    InitializationCompleteEvent(this, new DeviceHubServiceEventArgs());
                }
            });
        }

        /// <summary>
        /// Called when the pairing process with a remote device is completed or canceled. 
        /// </summary>
        /// <param name="deviceAddress">the address of the remote device</param>
        /// <param name="result">the result of the pairing operation</param>
        public void PairingFinished(string deviceAddress, PAIRING_RESULT result)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name + " address " + deviceAddress, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (PairingFinishedEvent != null)
                {
                    PairingFinishedEvent(this, new PairingFinishedEventArgs(deviceAddress, result));
                }
            });
        }

        /// <summary>
        /// Called when the user needs to confirm if the received pin code from the remote is matched with the presented pin code.
        /// </summary>
        /// <param name="deviceAddress">the address of the remote device</param>
        /// <param name="devicePinCode">the PIN code</param>
        public void PinCodeMatchRequired(string deviceAddress, string devicePinCode)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (PairingPinCodeMatchRequiredEvent != null)
                {
                    PairingPinCodeMatchRequiredEvent(this, new PairingPinCodeMatchRequiredEventArgs(deviceAddress, devicePinCode));
                }
            });
        }

        /// <summary>
        /// Called when the device needs to ask for the pin code to the user.
        /// </summary>
        /// <param name="deviceAddress">the receipient device address</param>
        public void PinCodeRequired(string deviceAddress)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (PairingPinCodeRequiredEvent != null)
                {
                    PairingPinCodeRequiredEvent(this, new PairingPinCodeRequiredEventArgs(deviceAddress));
                }
            });
        }

        /// <summary>
        /// Called when the user needs to confirm if the received pin code matches the my pin code, for incoming pairing.
        /// </summary>
        /// <param name="deviceAddress">the address of the remote device</param>
        /// <param name="devicePinCode">the pin code</param>
        public void IncomingPinCodeMatchRequired(string deviceAddress, string devicePinCode)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (IncomingPairingPinCodeMatchRequiredEvent != null)
                {
                    IncomingPairingPinCodeMatchRequiredEvent(this, new PairingPinCodeMatchRequiredEventArgs(deviceAddress, devicePinCode));
                }
            });
        }

        /// <summary>
        /// Called when the device needs to ask for the pin code to the user, for incoming paring.
        /// </summary>
        /// <param name="deviceAddress">the origin device address</param>
        public void IncomingPinCodeRequired(string deviceAddress)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (IncomingPairingPinCodeRequiredEvent != null)
                {
                    IncomingPairingPinCodeRequiredEvent(this, new PairingPinCodeRequiredEventArgs(deviceAddress));
                }
            });
        }

        /// <summary>
        /// Called when the connection status of the GATT profile service is changed. 
        /// </summary>
        /// <param name="deviceAddress">the address of the remote device</param>
        /// <param name="guidProfile">UUID of the GATT Service, which is the hash(80) of the service type uuid and 96 bits of zero</param>
        /// <param name="state">the new state of the connection</param>
        public void ProfileConnectionChanged(string deviceAddress, string guidProfile, PROFILE_STATE state)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name, TRACE_ZONE.RPC);
            Task.Factory.StartNew(() =>
            {
                if (ProfileConnectionChangedEvent != null)
                {
                    // The string profile id from the service is converted here, on the background
                    // task, so a bad id never throws back into the service callback.
                    ProfileConnectionChangedEvent(this, new ProfileConnectionChangedEventArgs(deviceAddress, ToGuid(guidProfile), state));
                }
            });
        }

        /// <summary>
        /// Called when bluetooth radio state changed.
        /// </summary>
        /// <param name="state">state of radio true equiv. to enabled, false equiv. to disabled</param>
        public void RadioStateChanged(RADIO_STATE state)
        {
            Tracer.Trace(MethodBase.GetCurrentMethod().Name + " " + state, TRACE_ZONE.RPC);
            // reregister
            IsRegistered = true;

            // These branches keep IsBluetoothChanging and IsBluetoothEnabled from both being true
            // at once; only ON reports enabled.
            if (state == RADIO_STATE.RADIO_STATE_ON)
            {
                IsBluetoothEnabled = true;
                IsBluetoothChanging = false;
            }
            else if (state == RADIO_STATE.RADIO_STATE_OFF)
            {
                IsBluetoothChanging = false;
                IsBluetoothEnabled = false;
            }
            else if (state == RADIO_STATE.RADIO_STATE_INVALID || state == RADIO_STATE.RADIO_STATE_UNKNOWN)
            {
                IsBluetoothChanging = false;
                IsBluetoothEnabled = false;
                Tracer.Trace("Warning: bad bluetooth radio state", TRACE_ZONE.RPC);
            }
            else
            {
                // Any other state value is taken to be an in-between state, so the radio counts as
                // changing and not yet usable.
                IsBluetoothChanging = true;
                IsBluetoothEnabled = false;
            }
            // The flags are updated synchronously before the event is queued, so a handler reading
            // IsBluetoothEnabled sees the new state.
            Task.Factory.StartNew(() =>
            {
                if (BluetoothRadioStateChangedEvent != null)
                {
                    BluetoothRadioStateChangedEvent(this, new BluetoothRadioStateChangedEventArgs(state));
                }
            });
        }
        #endregion

        #region IDisposable methods

        /// <summary>
        /// Registers service callbacks, called after constructor.
        /// </summary>
        public void RegisterServer()
        {
            try
            {
                // The callback server is registered before the app registers with the client, so
                // callbacks triggered by registration have a receiver.
                server.RegisterServer(this);
                client.RegisterApp();
            }
            catch { }
        }

        /// <summary>
        /// Called before destructor to deregister service callbacks
        /// </summary>
        public void UnregisterServer()
        {
            try
            {
                // Order is the reverse of RegisterServer: the app unregisters first, then the
                // callback server. Errors are swallowed so shutdown continues.
                client.UnregisterApp();
                server.UnregisterServer();
            }
            catch { }
        }

        /// <summary>
        /// IDisposable implementation to dispose of resources.
        /// </summary>
        public void Dispose()
        {
            // Releases the Bluetooth core manager handler where it holds resources.
            Dispose(btcmHandler as IDisposable);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose of resource
        /// </summary>
        /// <param name="item">object to be disposed</param>
        private void Dispose(IDisposable item)
        {
            if (item != null)
            {
                // Disposes the given item only when it is non-null.
                item.Dispose();
            }
        }
        #endregion 

        /// <summary>
        /// Converts a dash separated list of numeric fields into a Guid.
        /// </summary>
        /// <param name="str">the string</param>
        private Guid ToGuid(string str)
        {
            Guid guid = new Guid();
            try
            {
                // Expects eleven decimal fields in Guid constructor order (int, short, short, then
                // eight bytes); for example "1-2-3-4-5-6-7-8-9-10-11" gives
                // 00000001-0002-0003-0405-060708090a0b. Any parse failure, including a null
                // string, leaves the all-zero Guid from above.
                string[] elementsStr = str.Split(new Char[] { '-' });
                List<int> fields = new List<int>();
                foreach (string element in elementsStr)
                {
                    fields.Add(int.Parse(element));
                }
                // A wrong count is only traced, not rejected. With fewer than eleven fields
                // ElementAt throws and the zero Guid is returned; extra fields are silently
                // ignored.
                if (fields.Count != 11)
                {
                    Tracer.Trace("Warning: bad profile guid " + str, TRACE_ZONE.RPC);
                }
                // The casts are unchecked, so a field above 255 for a byte or above 32767 for a
                // short wraps instead of failing, e.g. 256 becomes byte 0.
                guid = new Guid(fields.ElementAt(0), (short)fields.ElementAt(1),
                        (short)fields.ElementAt(2), (byte)fields.ElementAt(3), (byte)fields.ElementAt(4),
                        (byte)fields.ElementAt(5), (byte)fields.ElementAt(6), (byte)fields.ElementAt(7),
                        (byte)fields.ElementAt(8), (byte)fields.ElementAt(9), (byte)fields.ElementAt(10));
            }
            catch { }
            return guid;
        }
    }
}
