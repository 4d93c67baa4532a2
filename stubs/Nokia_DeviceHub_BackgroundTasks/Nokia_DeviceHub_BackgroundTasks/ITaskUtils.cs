// Stand-in for the background tasks component's access to the accessory registry.
using System.Collections.Generic;

namespace Nokia_DeviceHub_BackgroundTasks
{
    public interface ITaskUtils
    {
        IEnumerable<string> GetDevices();
        bool IsDeviceConnected(string device);
        bool IsPropertySet(string device, string key);
        string GetDeviceProperty(string device, string key);
    }
}
