/*
 * Base class for backing objects that mirror a Bluetooth device's connection state and name onto a
 * hub device and capability. Until KeepDeviceInformationUpToDate binds them, status and name
 * updates are dropped. After binding, each change is queued on the dispatcher and applied to the
 * bound objects there.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using System;
using Windows.Devices.Bluetooth;

namespace Nokia.DeviceHub.Utils
{
    public abstract class BluetoothBackingObject
    {
        ISmartDispatcher dispatcher;

        /// <summary>
        /// Supplied by subclasses; it is read each time KeepDeviceInformationUpToDate binds a
        /// device.
        /// </summary>
        abstract protected BluetoothConnectionStatus GetCurrentStatus();       

        public BluetoothBackingObject(ISmartDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        protected IDevice DHDevice { get; set; }

        protected ICapability DHCapa { get; set; }

        protected ulong Address { get; set; }

        public IDevice Device => DHDevice;
        public ulong Uid => Address;

        protected void KeepDeviceInformationUpToDate(IDevice device, ICapability capa)
        {
            this.DHDevice = device;
            this.DHCapa = capa;
            ConnectionStatusChanged(GetCurrentStatus());
        }

        /// <summary>
        /// Connected maps to Paired. While the device is in D2DAttending, only a Connected status
        /// is applied. The device and capability are read when the queued action runs, not when it
        /// is queued.
        /// </summary>
        protected void ConnectionStatusChanged(BluetoothConnectionStatus status)
        {
            dispatcher.BeginInvoke(() =>
            {
                if (DHDevice != null && DHCapa != null)
                {
                    if (status == BluetoothConnectionStatus.Connected
                        || DHDevice.Status != AvailabilityStatusType.D2DAttending)
                    {
                        // Any status other than Connected is shown as Available (not connected), not as absent.
                        AvailabilityStatusType availabilityStatus = ((status == Windows.Devices.Bluetooth.BluetoothConnectionStatus.Connected) ?
                            AvailabilityStatusType.Paired : AvailabilityStatusType.Available);
                        
                        DHCapa.Status = availabilityStatus;
                        DHDevice.UpdateStatus();
                    }
                }
            });
        }
        /// <summary>
        /// As with status changes, a rename that arrives before a device is bound is discarded.
        /// </summary>
        protected void DeviceNameChanged(String newName)
        {
            dispatcher.BeginInvoke(() =>
            {
                if(DHDevice != null)
                {
                    DHDevice.FriendlyName = newName;
                }
            });
        }
    }
}
