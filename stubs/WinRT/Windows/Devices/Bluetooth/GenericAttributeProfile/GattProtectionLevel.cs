// Stand-in for Windows.Devices.Bluetooth.GenericAttributeProfile.GattProtectionLevel.
namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattProtectionLevel
    {
        Plain = 0, AuthenticationRequired = 1, EncryptionRequired = 2, EncryptionAndAuthenticationRequired = 3
    }
}
