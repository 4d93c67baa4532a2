/*
 * Wraps a Windows BluetoothLEDevice for the hub in the same way as the classic wrapper, and also
 * identifies what kind of device it is through an IDeviceTypeDetector.
 * KeepDeviceInformationUpToDate binds the BLE capability and then starts DetectDevice.
 * DetectDevice runs asynchronously and fills the capability's "DeviceType" and other properties
 * when the type is missing or "UnknownDevice", then raises a change notification. A detecting flag
 * stops runs from overlapping. Dispose unsubscribes the device events, disposes the detector and
 * clears the shared fields.
 */
using System;
using System.Linq;

using Windows.Devices.Bluetooth;
using Windows.UI.Core;

using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.Implementation;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.DeviceHub.Utils
{
    public class BluetoothLEBackingObject : BluetoothBackingObject, IDeviceBackingObject, IDisposable
    {
        public object BObject { get { return device; } }

        public bool IsConnected { get { return device.ConnectionStatus == BluetoothConnectionStatus.Connected; } }

        public BluetoothLEBackingObject(BluetoothLEDevice device, ISmartDispatcher dispatcher, IDeviceTypeDetector typeDetector)
            : base(dispatcher)
        {
            // Construction and finalization are both traced, which makes the object's lifetime
            // visible in the trace log.
            Tracer.Trace();

            // This object takes ownership of the detector, which Dispose disposes and nulls.
            this.typeDetector = typeDetector;

            Address = device.BluetoothAddress;
            this.device = device;

            device.ConnectionStatusChanged += ConnectionStatusChanged;
            device.NameChanged += DeviceNameChanged;
            device.GattServicesChanged += GattServicesChanged;
        }

        /// <summary>
        /// The finalizer only writes a trace; it releases neither the device nor the detector,
        /// which is left to Dispose.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        ~BluetoothLEBackingObject()
        {
            Tracer.Trace();
        }

        public virtual void KeepDeviceInformationUpToDate(IDevice device)
        {
            try
            {
                // First throws when no capability has the BLE type, and the catch traces it at
                // error level.
                var capability = device.Capabilities.Where(cap => cap.GetCapabilityType() == CapabilityType.BLE).First();
                base.KeepDeviceInformationUpToDate(device, capability);
                // DetectDevice is async void, so this call returns before detection finishes, and
                // detection errors are handled inside it.
                DetectDevice();
            }
            catch (Exception)
            {

                Tracer.Trace("Error: Capability not found for device " + device.FriendlyName, TRACE_ZONE.ERROR);
            }
        }

        /// <summary>
        /// When we want to make sure we know about the current status of the device.
        /// </summary>
        public void RefreshDeviceStatus()
        {
            ConnectionStatusChanged(device.ConnectionStatus);
        }

        #region Browser fix
        /// <summary>
        /// Using the constructor with the device, watching out for the event changes is not enough. They are not allways fired. This function should be enough
        /// </summary>
        protected override BluetoothConnectionStatus GetCurrentStatus()
        {
            // Returns Disconnected once Dispose has nulled the device.
            return device != null ? device.ConnectionStatus : BluetoothConnectionStatus.Disconnected;
        }
        #endregion

        #region Event Handlers
        private void GattServicesChanged(BluetoothLEDevice sender, object args)
        {
            Tracer.Trace("GattServicesChanged for " + sender.Name);
        }

        private void DeviceNameChanged(BluetoothLEDevice sender, object args)
        {
            DeviceNameChanged(sender.Name);
        }

        private void ConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {
            ConnectionStatusChanged(sender.ConnectionStatus);
        }
        #endregion

        #region IDisposable
        private BluetoothLEDevice device;
        private IDeviceTypeDetector typeDetector;

        public bool IsBackingObjectValid()
        {
            return device != null;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                Tracer.Trace();
                device.ConnectionStatusChanged -= ConnectionStatusChanged;
                device.NameChanged -= DeviceNameChanged;
                device.GattServicesChanged -= GattServicesChanged;

                // After this call the object cannot detect again, because the detector is gone.
                typeDetector.Dispose();
                typeDetector = null;

                DHDevice = null;
                device = null;
                Address = 0;
                DHCapa = null;
            }
        }
        #endregion

        #region detection

        /// <summary>
        /// This flag is read and written only in DetectDevice, and it is set before the first
        /// await.
        /// </summary>
        private bool detecting;

        private async void DetectDevice()
        {

            // detection takes time, so only one runs at a time
            if (detecting)
            {
                // A call made while detection is running returns at once and is not queued.
                return;
            }

            detecting = true;

            // do not know the device type, let's  get it

            try
            {
                // The condition is true when the key is absent or holds "UnknownDevice". For
                // example, {"DeviceType":"UnknownDevice"} starts detection, while
                // {"DeviceType":"Speaker"} skips it.
                if ((!DHCapa.Properties.ContainsKey("DeviceType")
                    || (
                    DHCapa.Properties.ContainsKey("DeviceType") &&  DHCapa.Properties["DeviceType"] == "UnknownDevice" )))
                {
                    var result = await typeDetector.DetectDevice();

                    // A null result or a blank Type leaves the properties untouched.
                    if (result != null && !string.IsNullOrWhiteSpace(result.Type))
                    {
                        DHCapa.Properties["DeviceType"] = result.Type;
                        // Every extra property from the detector overwrites any existing entry
                        // with the same key.
                        foreach (var pair in result.Properties)
                        {
                            DHCapa.Properties[pair.Key] = pair.Value;
                        }
                    }
                }

                // The notification fires whether or not detection was needed, but not when an
                // exception occurs earlier.
                Device.TriggerSelfChanged();
            }

            // catch all exceptions. Detection is just a cosmetic
            // thing, we cannot let app crash because of may of the exceptions thrown
            // in detection
            catch
            { }

            // The flag is reset after the catch, so a failed detection does not block later ones.
            detecting = false;
        }

        #endregion
    }
}
