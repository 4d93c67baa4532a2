// Stand-in for Windows.Devices.Bluetooth.BluetoothDevice: a Bluetooth classic accessory of the simulated set
// (stubs/Accessories). Status events are raised when the accessory's connection changes.
using System;
using System.Threading.Tasks;
using Stubs.Accessories;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth
{
    public sealed class BluetoothDevice : IDisposable
    {
        private readonly SimulatedAccessory accessory;
        private BluetoothConnectionStatus lastStatus;

        private BluetoothDevice(SimulatedAccessory accessory)
        {
            this.accessory = accessory;
            lastStatus = ConnectionStatus;
            AccessoryWorld.AccessoryChanged += OnChanged;
        }

        public event TypedEventHandler<BluetoothDevice, object> ConnectionStatusChanged;
        public event TypedEventHandler<BluetoothDevice, object> NameChanged;
        public event TypedEventHandler<BluetoothDevice, object> SdpRecordsChanged;

        public ulong BluetoothAddress { get { return accessory.AddressValue; } }
        public string DeviceId { get { return "Bluetooth#" + accessory.Address; } }
        public string Name { get { return accessory.Name; } }
        public uint ClassOfDevice { get { return (uint)accessory.ClassOfDevice; } }

        public BluetoothConnectionStatus ConnectionStatus
        {
            get { return accessory.Connected && accessory.InRange && AccessoryWorld.RadioOn ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected; }
        }

        /// <summary>The paired classic accessory with that address; null when there is none.</summary>
        public static IAsyncOperation<BluetoothDevice> FromBluetoothAddressAsync(ulong address)
        {
            var a = AccessoryWorld.Find(address);
            return Task.FromResult(a != null && !a.LowEnergy && a.Paired ? new BluetoothDevice(a) : null).AsAsyncOperation();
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
