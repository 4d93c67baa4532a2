/*
 * Keys under which a capability's Properties dictionary stores classic Bluetooth details; the MAC
 * address key is the one GearAccessory and GetBluetoothCapabilities look for.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class BluetoothProperties
    {
        public const string BLUETOOTH_DEVICE_MAJOR_KEY = "bt-device-major";
        public const string BLUETOOTH_DEVICE_MINOR_KEY = "bt-device-minor";
        public const string BLUETOOTH_DEVICE_FRIENDLY_NAME_KEY = "bt-device-display-name";
        public const string BLUETOOTH_DEVICE_MAC_ADDRESS_KEY = "bt-device-mac-address";
        public const string BLUETOOTH_DEVICE_COD_KEY = "bt-device-ClassOfDevice";
    }
}
