// Stand-in for Windows.Devices.Bluetooth.BluetoothLEDevice: a Bluetooth LE accessory of the simulated set
// (stubs/Accessories) with its GATT services. Status events are raised when its connection changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stubs.Accessories;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth
{
    public sealed class BluetoothLEDevice : IDisposable
    {
        private readonly SimulatedAccessory accessory;
        private BluetoothConnectionStatus lastStatus;

        private BluetoothLEDevice(SimulatedAccessory accessory)
        {
            this.accessory = accessory;
            lastStatus = ConnectionStatus;
            AccessoryWorld.AccessoryChanged += OnChanged;
        }

        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;
        public event TypedEventHandler<BluetoothLEDevice, object> NameChanged;
        public event TypedEventHandler<BluetoothLEDevice, object> GattServicesChanged;

        public ulong BluetoothAddress { get { return accessory.AddressValue; } }
        public string DeviceId { get { return "BluetoothLE#" + accessory.Address; } }
        public string Name { get { return accessory.Name; } }

        public BluetoothConnectionStatus ConnectionStatus
        {
            get { return accessory.Connected && accessory.InRange && AccessoryWorld.RadioOn ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected; }
        }

        public IReadOnlyList<GattDeviceService> GattServices
        {
            get { return accessory.ServiceIds.Select(id => new GattDeviceService(accessory, id)).ToList(); }
        }

        /// <summary>The paired LE accessory with that address; null when there is none.</summary>
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong address)
        {
            var a = AccessoryWorld.Find(address);
            return Task.FromResult(a != null && a.LowEnergy && a.Paired ? new BluetoothLEDevice(a) : null).AsAsyncOperation();
        }

        public GattDeviceService GetGattService(Guid serviceUuid)
        {
            return accessory.HasService(serviceUuid) ? new GattDeviceService(accessory, serviceUuid) : null;
        }

        public void Dispose()
        {
            AccessoryWorld.AccessoryChanged -= OnChanged;
        }

        private void OnChanged(SimulatedAccessory a)
        {
            if (a != accessory) return;
            var status = ConnectionStatus;
            if (status != lastStatus)
            {
                lastStatus = status;
                ConnectionStatusChanged?.Invoke(this, null);
            }
        }
    }
}
