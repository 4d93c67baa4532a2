// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattWriteOption.
namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattWriteOption
    {
        WriteWithResponse = 0, WriteWithoutResponse = 1
    }
}
