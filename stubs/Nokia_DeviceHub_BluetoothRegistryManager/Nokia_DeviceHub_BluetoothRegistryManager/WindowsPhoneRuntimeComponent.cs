// Stand-in for the native Bluetooth registry manager component: reads the simulated accessories' registry values and
// class of device (stubs/Accessories).
using System.Collections.Generic;
using Stubs.Accessories;

namespace Nokia_DeviceHub_BluetoothRegistryManager
{
    public sealed class WindowsPhoneRuntimeComponent : IBluetoothRegistryManager
    {
        public IDictionary<string, string> GetAccessoriesDeviceProperties(string address)
        {
            var a = AccessoryWorld.Find(address);
            return a == null ? new Dictionary<string, string>() : new Dictionary<string, string>(a.Registry);
        }

        public void GetDeviceInfoFromMsftRegistry(string address, out int deviceMajor, out int serviceMajor, out int deviceMinor)
        {
            var a = AccessoryWorld.Find(address);
            ResolveCOD(a == null ? 0 : a.ClassOfDevice, out deviceMajor, out serviceMajor, out deviceMinor);
        }

        /// <summary>Splits a Bluetooth class of device: bits 2-7 minor, 8-12 major, 13-23 service classes.</summary>
        public void ResolveCOD(int classOfDevice, out int deviceMajor, out int serviceMajor, out int deviceMinor)
        {
            deviceMinor = (classOfDevice >> 2) & 0x3F;
            deviceMajor = (classOfDevice >> 8) & 0x1F;
            serviceMajor = (classOfDevice >> 13) & 0x7FF;
        }
    }
}
