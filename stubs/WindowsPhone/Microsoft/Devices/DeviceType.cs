// Stand-in for Microsoft.Devices.DeviceType (Windows Phone): whether the app runs on a device or the emulator.
namespace Microsoft.Devices
{
    public enum DeviceType
    {
        Emulator = 0,
        Device = 1
    }
}
