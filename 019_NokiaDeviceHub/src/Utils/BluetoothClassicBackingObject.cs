/*
 * Wraps a Windows BluetoothDevice so the hub can track it, forwarding its connection-status and
 * name events into the shared BluetoothBackingObject logic. The constructor records the address
 * and subscribes to three device events. KeepDeviceInformationUpToDate then links the object to a
 * hub device's Bluetooth capability. Dispose undoes the subscriptions, disposes the platform
 * device and clears the base fields, after which IsBackingObjectValid reports false.
 */
using System;
using System.Linq;
using Windows.Devices.Bluetooth;

using Nokia.DeviceHub.Models;
using DHService = Nokia.DeviceHub.Service;
using System.Diagnostics;
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Utils
{
    public class BluetoothClassicBackingObject : BluetoothBackingObject, IDeviceBackingObject, IDisposable
    {
        /// <summary>
        /// Hands out the raw platform device so callers can reach the Bluetooth API; it is null
        /// once Dispose has run.
        /// </summary>
        public object BObject { get { return device; } }

        /// <summary>
        /// Any status other than Connected counts as not connected.
        /// </summary>
        public bool IsConnected { get { return device.ConnectionStatus == BluetoothConnectionStatus.Connected; } }

        public BluetoothClassicBackingObject(BluetoothDevice device, ISmartDispatcher dispatcher)
            : base(dispatcher)
        {
            // Address stays set until Dispose resets it to 0.
            Address = device.BluetoothAddress;
            this.device = device;

            // Dispose removes these three handlers using the same method groups.
            device.ConnectionStatusChanged += ConnectionStatusChanged;
            device.NameChanged += DeviceNameChanged;
            device.SdpRecordsChanged += SdpRecordsChanged;
        }

        public virtual void KeepDeviceInformationUpToDate(IDevice device)
        {
            try
            {
                // First throws when no capability has the Bluetooth type; the catch below turns
                // that into a trace instead of an exception.
                var capability = device.Capabilities.Where(cap => cap.GetCapabilityType() == CapabilityType.Bluetooth).First();
                base.KeepDeviceInformationUpToDate(device, capability);
                // Runs only after the base has stored the device and capability, so listeners see
                // the updated information.
                Device.TriggerSelfChanged();
            }
            catch (Exception)
            {

                Tracer.Trace("Error: Capability not found for device " + device.FriendlyName);
            }
        }

        /// <summary>
        /// When we want to make sure we know about the current status of the device.
        /// </summary>
        public void RefreshDeviceStatus()
        {
            // Feeds the current status through the same base method the event handler uses, which
            // helps when change events were missed.
            ConnectionStatusChanged(device.ConnectionStatus);
        }

        #region Browser fix
        /// <summary>
        /// Using the constructor with the device, watching out for the event changes is not enough. They are not allways fired. This function should be enough
        /// </summary>
        protected override BluetoothConnectionStatus GetCurrentStatus()
        {
            // After Dispose the device is null, so this reports Disconnected rather than
            // dereferencing it.
            return device != null ? device.ConnectionStatus : BluetoothConnectionStatus.Disconnected;
        }
        #endregion

        #region Event Handlers
        private void SdpRecordsChanged(BluetoothDevice sender, object args)
        {
            Tracer.Trace("SdpRecordsChanged for " + sender.Name);
        }

        private void DeviceNameChanged(BluetoothDevice sender, object args)
        {
            DeviceNameChanged(sender.Name);
        }

        private void ConnectionStatusChanged(BluetoothDevice sender, object args)
        {
            ConnectionStatusChanged(sender.ConnectionStatus);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// A null value marks a disposed object, as IsBackingObjectValid and GetCurrentStatus rely
        /// on.
        /// </summary>
        private BluetoothDevice device;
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
                // The null check lets a second Dispose skip the device work.
                if (device != null)
                {
                    device.ConnectionStatusChanged -= ConnectionStatusChanged;
                    device.NameChanged -= DeviceNameChanged;
                    device.SdpRecordsChanged -= SdpRecordsChanged;
                    // The device is disposed only after its handlers are removed.
                    device.Dispose();
                }
                DHDevice = null;
                device = null;
                Address = 0;
                DHCapa = null;
            }
        }
        #endregion
    }
}
