/*
 * Reports the running OS version, as text or as an at-least-8.1 check.
 */
using System;

namespace Nokia.Utilities
{
    public class OperatingSystemEnvironment : IOperatingSystemEnvironment
    {
        public string Version
        {
            get
            {
                return Environment.OSVersion.Version.ToString();
            }
        }

        public bool IsWindowsPhone81()
        {
            // Compares component by component: 8.1.0 and 10.0.1 pass, 8.0.9 fails.
            return Environment.OSVersion.Version >= new Version(8, 1, 0);
        }
    }
}
