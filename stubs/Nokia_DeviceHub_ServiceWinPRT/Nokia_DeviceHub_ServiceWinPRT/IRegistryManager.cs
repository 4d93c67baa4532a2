// Stand-in for the native service component's accessory registry interface.
using System.Collections.Generic;

namespace Nokia_DeviceHub_ServiceWinPRT
{
    public interface IRegistryManager
    {
        IEnumerable<string> GetDevices();
        IDictionary<string, string> GetDeviceProperties(string address);
        void SetDeviceProperty(string address, string name, string value);
        string ReadStringValue(string path, string name, out int size);
        bool IsGPSLoggingEnabled();
        void ToggleGPSTracking(bool enabled);
    }
}
