// Stand-in for the native Bluetooth registry manager interface.
using System.Collections.Generic;

namespace Nokia_DeviceHub_BluetoothRegistryManager
{
    public interface IBluetoothRegistryManager
    {
        IDictionary<string, string> GetAccessoriesDeviceProperties(string address);
        void GetDeviceInfoFromMsftRegistry(string address, out int deviceMajor, out int serviceMajor, out int deviceMinor);
        void ResolveCOD(int classOfDevice, out int deviceMajor, out int serviceMajor, out int deviceMinor);
    }
}
