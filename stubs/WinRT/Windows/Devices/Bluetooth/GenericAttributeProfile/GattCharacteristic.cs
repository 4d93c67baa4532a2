// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattCharacteristic: reads and writes the value
// the simulated accessory holds (writes are logged by stubs/Accessories). Subscribers to ValueChanged hear the
// values written to the characteristic once notifications are enabled. As over the radio, each operation completes a
// moment later (never before the call returns).
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Stubs.Accessories;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public sealed class GattCharacteristic
    {
        private readonly SimulatedAccessory accessory;
        private readonly Guid service;
        private bool notify;

        internal GattCharacteristic(SimulatedAccessory accessory, Guid service, Guid uuid)
        {
            this.accessory = accessory;
            this.service = service;
            Uuid = uuid;
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Guid Uuid { get; private set; }

        public GattProtectionLevel ProtectionLevel { get; set; }

        private bool Reachable
        {
            get { return accessory.Connected && accessory.InRange && AccessoryWorld.RadioOn; }
        }

        public IAsyncOperation<GattReadResult> ReadValueAsync()
        {
            var value = Reachable ? accessory.ReadCharacteristic(service, Uuid) : null;
            var result = value == null
                ? new GattReadResult(GattCommunicationStatus.Unreachable, null)
                : new GattReadResult(GattCommunicationStatus.Success, value.AsBuffer());
            return Later(result);
        }

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            var bytes = value.ToArray();
            bool ok = Reachable && accessory.WriteCharacteristic(service, Uuid, bytes);
            if (ok && notify)
            {
                ValueChanged?.Invoke(this, new GattValueChangedEventArgs(bytes.AsBuffer()));
            }
            return Later(ok ? GattCommunicationStatus.Success : GattCommunicationStatus.Unreachable);
        }

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            if (!Reachable)
            {
                return Later(GattCommunicationStatus.Unreachable);
            }
            notify = clientCharacteristicConfigurationDescriptorValue != GattClientCharacteristicConfigurationDescriptorValue.None;
            return Later(GattCommunicationStatus.Success);
        }

        private static IAsyncOperation<T> Later<T>(T result)
        {
            return Task.Run(async () =>
            {
                await Task.Delay(10).ConfigureAwait(false);
                return result;
            }).AsAsyncOperation();
        }
    }
}
