/*
 * Wraps a BLEDevice so that GATT characteristic change notifications are raised as property-change
 * notifications under names the caller picks. Reads, writes, notify enabling, connection state and
 * address are passed straight to the wrapped device. RegisterForPropertyChanged enables notify and
 * attaches one shared handler, which maps the changed characteristic's UUID back to its property
 * name. Dispose detaches every handler, then disposes and drops the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Nokia.DeviceHub.BackgroundBLEDevices;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.AppBLEDevices
{
    public class ExtendedBLEDevice : DHObject, IBLEDevice, IDisposable
    {
        /// <summary>
        /// Links a characteristic object to the property name raised when its value changes, and
        /// keeps the characteristic UUID used to find the link again.
        /// </summary>
        class ValueChangedRegistration
        {
            public GattCharacteristic Characteristic { get; set; }
            public Guid Uuid { get; set; }
            public string PropertyName { get; set; }
        }

        /// <summary>
        /// Holds at most one entry per property name, because RegisterForPropertyChanged refuses a
        /// name that is already present.
        /// </summary>
        private List<ValueChangedRegistration> registrations = null;

        private BLEDevice device = null;

        internal ExtendedBLEDevice(BLEDevice device)
        {
            this.device = device;
            registrations = new List<ValueChangedRegistration>();
        }

        /// <summary>
        /// Only writes a trace line and releases nothing; the handlers and the device are freed
        /// only through Dispose.
        /// </summary>
        ~ExtendedBLEDevice()
        {
            Tracer.Trace("");

        }



        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                Tracer.Trace(">>>");
                // Names are copied out first because UnregisterForPropertyChanged removes items
                // from registrations, and removing from a list inside its own foreach would throw
                // InvalidOperationException.
                HashSet<string> removeRegistrations = new HashSet<string>();
                foreach (ValueChangedRegistration r in registrations)
                {
                    removeRegistrations.Add(r.PropertyName);
                }
                foreach (string propertyName in removeRegistrations)
                {
                    UnregisterForPropertyChanged(propertyName);
                }
                registrations.Clear();
                // After this the device field is null, so the members that use it must not be
                // called once the object is disposed.
                device.Dispose();
                device = null;
                Tracer.Trace("<<<");
            }
        }



        public bool IsConnected
        {
            get
            {
                return device.IsConnected;
            }
        }



        public string BluetoothAddress
        {
            get
            {
                return device.BluetoothAddress;
            }
        }



        public async Task<byte[]> ReadBytesAsync(Guid service, Guid characteristic)
        {
            return await device.ReadBytesAsync(service, characteristic);
        }

        public async Task<bool> WriteBytesAsync(byte[] val, Guid service, Guid characteristic)
        {
            return await device.WriteBytesAsync(val, service, characteristic);
        }

        public async Task<bool> WriteByteAsync(Byte val, Guid service, Guid characteristic)
        {
            return await device.WriteByteAsync(val, service, characteristic);
        }

        public async Task<bool> EnableNotifyAsync(Guid service, Guid characteristic)
        {
            return await device.EnableNotifyAsync(service, characteristic);
        }



        public async Task<bool> RegisterConnectionTask(string entryPoint)
        {
            return await device.RegisterConnectionTask(entryPoint);
        }



        /// <summary>
        /// Returns false if the name is already registered, if the characteristic is not found, or
        /// if notify cannot be enabled. It returns true after a successful registration.
        /// </summary>
        public async Task<bool> RegisterForPropertyChanged(Guid service, Guid characteristic, string propertyName)
        {
            // The property name is the key that Unregister and IsRegistered look up, so a second
            // registration under the same name is turned away.
            if (registrations.Any(r => r.PropertyName == propertyName))
                return false;

            GattCharacteristic c = device.GetCharacteristic(service, characteristic);
            if (c != null)
            {
                // The handler is attached only after notify is enabled, so a failed enable leaves
                // no handler and no entry behind.
                if (await EnableNotifyAsync(service, characteristic))
                {
                    c.ValueChanged += CharacteristicValueChanged;
                    registrations.Add(new ValueChangedRegistration
                    {
                        Characteristic = c,
                        PropertyName = propertyName,
                        Uuid = characteristic
                    });
                    return true;
                }
            }
            return false;
        }

        public bool UnregisterForPropertyChanged(string propertyName)
        {
            // Only the first entry with this name is removed, which is enough because names are
            // kept unique.
            ValueChangedRegistration registration = registrations.Where(r => r.PropertyName == propertyName).FirstOrDefault();
            if (registration != null)
            {
                Tracer.Trace("unregister characteristic change");
                registration.Characteristic.ValueChanged -= CharacteristicValueChanged;
                registrations.Remove(registration);
                return true;
            }
            return false;
        }



        public bool IsRegistered(string propertyName)
        {
            return (registrations.Any(r => r.PropertyName == propertyName));
        }


        
        private void CharacteristicValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // The match is by characteristic UUID, not by property name. If two names were
            // registered on the same characteristic, each event would raise only the first name in
            // the list.
            ValueChangedRegistration registration = registrations.Where(r => r.Uuid == sender.Uuid).FirstOrDefault();
            if (registration != null)
            {
                NotifyPropertyChanged(registration.PropertyName);
            }
            else
            {
                Tracer.Trace("Unregistered characteristic value changed");
                // A change from a characteristic with no entry detaches this handler from that
                // sender, so later changes from it stop arriving here.
                sender.ValueChanged -= CharacteristicValueChanged;
            }
        }
    }
}
