// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattReadResult.
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public sealed class GattReadResult
    {
        public GattReadResult(GattCommunicationStatus status, IBuffer value)
        {
            Status = status;
            Value = value;
        }

        public GattCommunicationStatus Status { get; private set; }
        public IBuffer Value { get; private set; }
    }
}
