/*
 * Kinds of connection a capability reports through GetCapabilityType.
 */
namespace Nokia.DeviceHub.Models
{
    public enum CapabilityType
    {
        NotSet,
        Unknown,
        UPnP,
        Ws,
        Bluetooth,
        BLE,
        NFC
    }
}
