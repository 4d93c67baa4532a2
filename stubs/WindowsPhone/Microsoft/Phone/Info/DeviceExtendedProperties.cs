// Stand-in for Microsoft.Phone.Info.DeviceExtendedProperties (Windows Phone): a 20-byte device id fixed for this
// machine, this process's memory figures, and the stand-in device names of DeviceStatus.
namespace Microsoft.Phone.Info
{
    using System;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Text;

    public static class DeviceExtendedProperties
    {
        public static object GetValue(string propertyName)
        {
            object value;
            if (!TryGetValue(propertyName, out value))
            {
                throw new ArgumentOutOfRangeException("propertyName", propertyName, "Unknown device property");
            }
            return value;
        }

        public static bool TryGetValue(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "DeviceUniqueId":
                    propertyValue = SHA1.HashData(Encoding.UTF8.GetBytes("DeviceUniqueId:" + Environment.MachineName));
                    return true;
                case "ApplicationCurrentMemoryUsage":
                    propertyValue = DeviceStatus.ApplicationCurrentMemoryUsage;
                    return true;
                case "ApplicationPeakMemoryUsage":
                    propertyValue = Process.GetCurrentProcess().PeakWorkingSet64;
                    return true;
                case "DeviceManufacturer":
                    propertyValue = DeviceStatus.DeviceManufacturer;
                    return true;
                case "DeviceName":
                    propertyValue = DeviceStatus.DeviceName;
                    return true;
                case "DeviceFirmwareVersion":
                    propertyValue = DeviceStatus.DeviceFirmwareVersion;
                    return true;
                case "DeviceHardwareVersion":
                    propertyValue = DeviceStatus.DeviceHardwareVersion;
                    return true;
                default:
                    propertyValue = null;
                    return false;
            }
        }
    }
}
