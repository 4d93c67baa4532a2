// Stand-in for the Bluetooth core manager handler: starts and stops device discovery.
namespace NokiaDeviceHubBtcmWinPRT
{
    public interface IBtcmHandler
    {
        void Start(IBluetoothCallback callback);
        void Stop();
    }
}
