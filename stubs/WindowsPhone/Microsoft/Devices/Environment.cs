// Stand-in for Microsoft.Devices.Environment (Windows Phone): the stand-in host counts as a device.
namespace Microsoft.Devices
{
    public static class Environment
    {
        public static DeviceType DeviceType { get { return DeviceType.Device; } }
    }
}
