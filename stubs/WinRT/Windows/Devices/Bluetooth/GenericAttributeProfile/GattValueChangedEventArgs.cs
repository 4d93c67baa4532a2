// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattValueChangedEventArgs.
using System;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public sealed class GattValueChangedEventArgs
    {
        public GattValueChangedEventArgs(IBuffer value)
        {
            CharacteristicValue = value;
            Timestamp = DateTimeOffset.Now;
        }

        public IBuffer CharacteristicValue { get; private set; }
        public DateTimeOffset Timestamp { get; private set; }
    }
}
