// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.
namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success = 0, Unreachable = 1
    }
}
