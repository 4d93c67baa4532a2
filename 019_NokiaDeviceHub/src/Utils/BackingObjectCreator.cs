/*
 * Turns a device's Bluetooth and BLE capabilities into backing objects, using each capability's
 * MAC address property. CreateBackingObjects looks up at most one capability of each type and
 * passes it to CreateBackingObject. That method hands the address to a private helper, which tries
 * a classic Bluetooth device first and a BLE device only if the classic attempt throws. The kind
 * that succeeded is written back into the capability as its connection type. Failures at every
 * step are swallowed or traced, so callers see a shorter list or null rather than an exception.
 */
using System;
using System.Net.NetworkInformation;
using Windows.Devices.Bluetooth;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Utils
{
    public class BackingObjectCreator : IBackingObjectCreator
    {
        ISmartDispatcher dispatcher;
        IDeviceTypeDetectorProvider bleDeviceDetector;

        public BackingObjectCreator(ISmartDispatcher dispatcher,
            IDeviceTypeDetectorProvider bleDeviceDetector)
        {
            this.bleDeviceDetector = bleDeviceDetector;
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Returns zero, one or two backing objects, with the classic-capability result first. A
        /// missing capability makes First() throw, and the empty catch turns that into a skipped
        /// entry; errors from creation are swallowed the same way.
        /// </summary>
        public async Task<List<IDeviceBackingObject>> CreateBackingObjects(IDevice device)
        {
            List<IDeviceBackingObject> bos = new List<IDeviceBackingObject>();

            // BTClassic 
            try
            {
                var capa = device.Capabilities.Where(c => c.GetCapabilityType() == CapabilityType.Bluetooth).First();
                IDeviceBackingObject bo = await CreateBackingObject(capa);
                if (bo != null)
                {
                    bos.Add(bo);
                }
            }
            catch
            {
            }

            // BLE
            try
            {
                var capa = device.Capabilities.Where(c => c.GetCapabilityType() == CapabilityType.BLE).First();
                IDeviceBackingObject bo = await CreateBackingObject(capa);
                if (bo != null)
                {
                    bos.Add(bo);
                }
            }
            catch
            {
            }

            return bos;
        }

        /// <summary>
        /// Needs the "bt-device-mac-address" property; without it, or when both connection attempts
        /// fail, this returns null. On success it overwrites "connection-type" with "ble" or
        /// "bluetooth" according to which attempt worked. A BLE capability whose address opens as a
        /// classic device is therefore marked "bluetooth".
        /// </summary>
        public async Task<IDeviceBackingObject> CreateBackingObject(ICapability capa)
        {
            Tracer.Trace(">>>");
            if (capa.Properties.ContainsKey("bt-device-mac-address"))
            {
                string address = capa.Properties["bt-device-mac-address"];
                var tupple = await CreateBackingObject(address);
                if (tupple != null && tupple.Item1 != null && tupple.Item2.HasValue)
                {
                    capa.Properties["connection-type"] =
                        tupple.Item2 ==  BoType.BLE ? "ble" : "bluetooth";

                    switch(capa.GetCapabilityType())
                    {
                        default:
                            break;
                    }
                    Tracer.Trace("<<<");
                    return tupple.Item1;
                }
            }
            Tracer.Trace("<<< cannot create backing object");
            return null;
        }

        private enum BoType
        {
            Bluetooth, BLE
        }

        /// <summary>
        /// Order matters: BLE is tried only when the classic attempt throws, so any address the
        /// classic path accepts yields a Bluetooth-tagged result. When both attempts throw, this
        /// returns null rather than a tuple with empty items.
        /// </summary>
        private async Task<Tuple<IDeviceBackingObject, BoType?>> CreateBackingObject(string address)
        {
            Tracer.Trace(">>> macaddress");
            try
            {
                IDeviceBackingObject bo = await CreateBTClassicBackingObject(address);
                return new Tuple<IDeviceBackingObject, BoType?>(bo, BoType.Bluetooth); 
            }
            catch
            {
                Tracer.Trace("cannot create bt classic bo", TRACE_ZONE.EXCEPTION);
            }
            try
            {
                IDeviceBackingObject bo = await CreateBLEBackingObject(address);
                return new Tuple<IDeviceBackingObject, BoType?>(bo, BoType.BLE);
            }
            catch 
            {
                Tracer.Trace("cannot create BLE bo", TRACE_ZONE.EXCEPTION);
            }
            Tracer.Trace("<<< cannot create any bt bo");
            return null;
        }

        private async Task<IDeviceBackingObject> CreateBTClassicBackingObject(string address)
        {
            BluetoothDevice btDevice = await BluetoothDevice.FromBluetoothAddressAsync(address.ToUlongFromBtAddress());
            return new BluetoothClassicBackingObject(btDevice, dispatcher);
        }

        /// <summary>
        /// The BLE object also receives a detector that the provider chooses for this device and
        /// address.
        /// </summary>
        private async Task<IDeviceBackingObject> CreateBLEBackingObject(string address)
        {
            BluetoothLEDevice ledevice = await BluetoothLEDevice.FromBluetoothAddressAsync(address.ToUlongFromBtAddress());
            Tracer.Trace("real BLE object created");
            return new BluetoothLEBackingObject(ledevice, dispatcher, bleDeviceDetector.GetBLEDeviceDetector(ledevice, address));
        }

    }

    /// <summary>
    /// Event data that names the device whose backing object was removed.
    /// </summary>
    public class BackingObjectRemovedForDeviceEventArgs : EventArgs
    {
        public BackingObjectRemovedForDeviceEventArgs(IDevice device)
        {
            Device = device;
        }
        public IDevice Device { get; private set; }
    }

}
