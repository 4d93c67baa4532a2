// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattDeviceService of a simulated accessory.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.Accessories;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public sealed class GattDeviceService : IDisposable
    {
        private readonly SimulatedAccessory accessory;

        internal GattDeviceService(SimulatedAccessory accessory, Guid uuid)
        {
            this.accessory = accessory;
            Uuid = uuid;
        }

        public Guid Uuid { get; private set; }

        public IReadOnlyList<GattCharacteristic> GetCharacteristics(Guid characteristicUuid)
        {
            return accessory.CharacteristicIds(Uuid).Where(c => c == characteristicUuid).Select(c => new GattCharacteristic(accessory, Uuid, c)).ToList();
        }

        public IReadOnlyList<GattCharacteristic> GetAllCharacteristics()
        {
            return accessory.CharacteristicIds(Uuid).Select(c => new GattCharacteristic(accessory, Uuid, c)).ToList();
        }

        public void Dispose()
        {
        }
    }
}
