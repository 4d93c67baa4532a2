// Stand-in for the Bluetooth core manager's factory.
namespace NokiaDeviceHubBtcmWinPRT
{
    public sealed class Factory
    {
        public IBtcmHandler GetBtcmHandler()
        {
            return new BtcmHandler();
        }
    }
}
