// Stand-in for the native RPC server's callback interface that the app implements.
namespace Nokia_DeviceHub_AppRpcServer
{
    public interface IApplicationCallback
    {
        void DeviceStateChanged(string deviceAddress, string deviceFriendlyName, int classOfDevice, DEVICE_STATE state);
        void AdvertisingDataChanged(string deviceAddress, uint dataLength, byte[] data);
        void SignalStrengthChanged(string deviceAddress, int strength);
        void BLEOperation(string deviceAddress, int mode, int characteristic, int value);
        void InitializationComplete();
        void PairingFinished(string deviceAddress, PAIRING_RESULT result);
        void PinCodeMatchRequired(string deviceAddress, string devicePinCode);
        void PinCodeRequired(string deviceAddress);
        void IncomingPinCodeMatchRequired(string deviceAddress, string devicePinCode);
        void IncomingPinCodeRequired(string deviceAddress);
        void ProfileConnectionChanged(string deviceAddress, string guidProfile, PROFILE_STATE state);
        void RadioStateChanged(RADIO_STATE state);
    }
}
