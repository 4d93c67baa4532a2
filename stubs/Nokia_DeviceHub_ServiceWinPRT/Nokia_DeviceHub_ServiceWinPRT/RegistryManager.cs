// Stand-in for the native service component's accessory registry: the registry values of the simulated
// accessories (stubs/Accessories). A device's values live under "Software\OEM\NOKIA\NokiaAccessories\Devices\<address>".
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.Accessories;

namespace Nokia_DeviceHub_ServiceWinPRT
{
    public sealed class RegistryManager : IRegistryManager, IDisposable
    {
        private const string DevicesKey = "Software\\OEM\\NOKIA\\NokiaAccessories\\Devices\\";

        public IEnumerable<string> GetDevices()
        {
            return AccessoryWorld.Accessories.Where(a => a.Paired || a.Registry.Count > 0).Select(a => a.Address).ToList();
        }

        public IDictionary<string, string> GetDeviceProperties(string address)
        {
            var a = AccessoryWorld.Find(address);
            return a == null ? new Dictionary<string, string>() : new Dictionary<string, string>(a.Registry);
        }

        public void SetDeviceProperty(string address, string name, string value)
        {
            var a = AccessoryWorld.Find(address);
            if (a == null)
            {
                return;
            }
            a.Registry[name] = value;
            AccessoryWorld.SetValue("LastUpdatedFlag", DateTime.UtcNow.Ticks.ToString());
            AccessoryWorld.Record("registry " + a.Address + " " + name + "=" + value);
        }

        public string ReadStringValue(string path, string name, out int size)
        {
            string value = null;
            if (path.StartsWith(DevicesKey, StringComparison.OrdinalIgnoreCase) && path.Length > DevicesKey.Length)
            {
                var a = AccessoryWorld.Find(path.Substring(DevicesKey.Length));
                if (a != null)
                {
                    a.Registry.TryGetValue(name, out value);
                }
            }
            else
            {
                value = AccessoryWorld.GetValue(name);
            }
            size = value == null ? 0 : value.Length;
            return value ?? string.Empty;
        }

        public void Dispose()
        {
        }

        public bool IsGPSLoggingEnabled()
        {
            return AccessoryWorld.GetValue("GPSLogging") == "1";
        }

        public void ToggleGPSTracking(bool enabled)
        {
            AccessoryWorld.SetValue("GPSLogging", enabled ? "1" : "0");
            AccessoryWorld.Record("gps-tracking " + (enabled ? "on" : "off"));
        }
    }
}
