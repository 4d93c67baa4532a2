// Stand-in for the background tasks component's access to the accessory registry (through the service
// component's registry manager).
using System.Collections.Generic;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia_DeviceHub_BackgroundTasks
{
    public sealed class TaskUtils : ITaskUtils
    {
        private readonly IRegistryManager registry;
        private readonly ApplicationSettings settings;

        public TaskUtils(IRegistryManager registry, ApplicationSettings settings)
        {
            this.registry = registry;
            this.settings = settings;
        }

        public IEnumerable<string> GetDevices()
        {
            return registry.GetDevices();
        }

        public bool IsDeviceConnected(string device)
        {
            return GetDeviceProperty(device, "IsConnected") == "1";
        }

        public bool IsPropertySet(string device, string key)
        {
            var value = GetDeviceProperty(device, key);
            return value == "1" || string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase);
        }

        public string GetDeviceProperty(string device, string key)
        {
            string value;
            return registry.GetDeviceProperties(device).TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
