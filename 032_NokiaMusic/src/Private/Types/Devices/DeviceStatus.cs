/*
 * Device entitlement states, with Unknown as the zero default.
 */
namespace Nokia.Music.Private.Types.Devices
{
    public enum DeviceStatus
    {
        Unknown = 0,
        DeviceEntitledToNmu = 1,
        DeviceNotEntitledToNmu = 2
    }
}
