using System;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// Maps a UPnP device to a device type from its model name and its device type URN
    /// (urn:schemas-upnp-org:device:NAME:VERSION).
    /// </summary>
    public class UPnPDeviceTypeDetector : IUPnPDeviceTypeDetector
    {
        public DeviceType DetectDeviceType(UPnPDevice device)
        {
            string model = (device.ModelName ?? string.Empty) + " " + (device.ModelDescription ?? string.Empty);
            if (Contains(model, "Xbox"))
            {
                return DeviceType.Xbox;
            }
            if (Contains(model, "PlayStation"))
            {
                return DeviceType.PlayStation3;
            }
            string[] urn = (device.DeviceType ?? string.Empty).Split(':');
            string name = urn.Length >= 4 ? urn[3] : string.Empty;
            switch (name)
            {
                case "MediaServer":
                    return DeviceType.MediaServer;
                case "MediaRenderer":
                    return Contains(model, "TV") ? DeviceType.TVDisplay : DeviceType.Speaker;
                case "Printer":
                    return DeviceType.Printer;
                case "DigitalSecurityCamera":
                    return DeviceType.DigitalCamera;
                case "HVAC_System":
                case "BinaryLight":
                case "DimmableLight":
                    return DeviceType.HomeAutomation;
                default:
                    return DeviceType.Generic;
            }
        }

        private static bool Contains(string text, string part)
        {
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
