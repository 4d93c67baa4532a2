/*
 * Exposes one read-only pair of string key and string value.
 */
namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    public interface IDeviceProperty
    {
        string Key { get; }

        string Value { get; }
    }
}
