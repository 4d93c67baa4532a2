// Stand-in for Microsoft.Devices.Environment (Windows Phone): the stand-in host counts as a device, unless its
// launcher says the app runs as on the phone emulator (DeviceType set by the host).
namespace Microsoft.Devices
{
    public static class Environment
    {
        public static DeviceType DeviceType { get; set; } = DeviceType.Device;
    }
}
