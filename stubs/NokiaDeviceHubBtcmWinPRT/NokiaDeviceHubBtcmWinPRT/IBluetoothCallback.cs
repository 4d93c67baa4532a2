// Stand-in for the Bluetooth core manager's discovery callback interface.
using Nokia_DeviceHub_AppRpcServer;

namespace NokiaDeviceHubBtcmWinPRT
{
    public interface IBluetoothCallback
    {
        void DeviceStateChanged(string deviceAddress, string deviceFriendlyName, int classOfDevice, DEVICE_STATE state);
        void SignalStrengthChanged(string deviceAddress, int strength);
    }
}
