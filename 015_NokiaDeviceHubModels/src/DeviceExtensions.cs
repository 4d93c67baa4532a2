/*
 * Extension helpers on IDevice that scan its capabilities' property dictionaries or copy one name
 * field onto another.
 */
using Nokia.DeviceHub.Models.DeviceProperties;
using System.Collections.Generic;

namespace Nokia.DeviceHub.Models
{
    public static class DeviceExtensions
    {
        public static bool HasNoPinProperty(this IDevice dev)
        {
            // Returns false as soon as any capability has a "NoPin" key, whatever its value;
            // otherwise true, including for a device with no capabilities.
            foreach (var item in dev.Capabilities)
            {
                if (item.Properties.ContainsKey("NoPin"))
                {
                    return false;
                }
            }
            return true;
        }

        public static List<ICapability> GetBluetoothCapabilities(this IDevice device)
        {
            var capas = new List<ICapability>();

            // Any exception while enumerating is swallowed, so the caller gets the capabilities
            // matched before the failure, possibly an empty list but never null.
            try
            {
                foreach (var item in device.Capabilities)
                {
                    if (item.Properties.ContainsKey(BluetoothProperties.BLUETOOTH_DEVICE_MAC_ADDRESS_KEY))
                    {
                        capas.Add(item);
                    }
                }
            }            
            catch
            {
            }

            return capas;
        }

        public static void ResetName(this IDevice device)
        {
            device.Nickname = device.FriendlyName;
        }
    }
}
