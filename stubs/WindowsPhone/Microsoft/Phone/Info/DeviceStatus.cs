// Stand-in for Microsoft.Phone.Info.DeviceStatus (Windows Phone): fixed stand-in device names, memory figures
// from this process, the power source from WP_POWER_SOURCE.
namespace Microsoft.Phone.Info
{
    using System;
    using System.Diagnostics;

    public static class DeviceStatus
    {
        public static string DeviceManufacturer
        {
            get { return "StandIn"; }
        }

        public static string DeviceName
        {
            get { return "StandInPhone"; }
        }

        public static string DeviceFirmwareVersion
        {
            get { return "1.0.0.0"; }
        }

        public static string DeviceHardwareVersion
        {
            get { return "1.0.0.0"; }
        }

        public static long ApplicationCurrentMemoryUsage
        {
            get { return Environment.WorkingSet; }
        }

        public static long ApplicationPeakMemoryUsage
        {
            get
            {
                using (var process = Process.GetCurrentProcess())
                {
                    return process.PeakWorkingSet64;
                }
            }
        }

        public static long ApplicationMemoryUsageLimit
        {
            get { return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes; }
        }

        /// <summary>External power unless WP_POWER_SOURCE=battery.</summary>
        public static PowerSource PowerSource
        {
            get { return string.Equals(Environment.GetEnvironmentVariable("WP_POWER_SOURCE"), "battery", StringComparison.OrdinalIgnoreCase) ? PowerSource.Battery : PowerSource.External; }
        }

        public static bool IsKeyboardDeployed
        {
            get { return false; }
        }

        /// <summary>The stand-in has no hardware keyboard, so this never fires.</summary>
        public static event EventHandler KeyboardDeployedChanged
        {
            add { }
            remove { }
        }
    }
}
