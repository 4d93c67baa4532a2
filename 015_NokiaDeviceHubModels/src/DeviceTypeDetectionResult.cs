/*
 * Holds a detected Type, null until set, plus a Properties dictionary the constructor creates and
 * callers can fill but not replace.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models
{
    public class DeviceTypeDetectionResult
    {
        public DeviceTypeDetectionResult()
        {
            Properties = new Dictionary<string, string>();
        }

        public string Type
        {
            get;
            set;
        }

        public Dictionary<string, string> Properties
        {
            get;
            private set;
        }
    }
}
