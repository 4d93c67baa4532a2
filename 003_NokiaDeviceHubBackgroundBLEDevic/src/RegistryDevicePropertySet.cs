using System.Collections.Generic;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// A device's values in the accessory registry, as the background notifier reads them; a missing value reads as empty.
    /// </summary>
    public sealed class RegistryDevicePropertySet : IDevicePropertySet
    {
        private readonly IDictionary<string, string> values;

        public RegistryDevicePropertySet(IDictionary<string, string> values)
        {
            this.values = values ?? new Dictionary<string, string>();
        }

        public IDeviceProperty GetProperty(string key)
        {
            string value;
            return new DeviceProperty(key, values.TryGetValue(key, out value) && value != null ? value : string.Empty);
        }
    }
}
