// Stand-in for the native RPC client interface of the accessories service. Methods return 0 on success.
namespace Nokia_DeviceHub_AppRpcServer
{
    public interface IDeviceHubServiceComponent
    {
        int AcceptPairing(int accept, string pinCode);
        int ConnectDevice(string address);
        int DisconnectDevice(string address);
        int EnableBluetoothRadio(bool enable);
        string GetServiceVersion();
        int LaunchUri(string uri);
        int SetTriggerExtension(string extension);
        int IsIncomingPairingRegistered(out int registered);
        int PairDevice(string address);
        int RegisterForIncomingPairing();
        int SetDiscoverable(bool discoverable);
        int SetDiscovering(bool discovering);
        int UnpairDevice(string address);
        int UnregisterIncomingPairing();
        int SetDeviceProperty(string macAddress, string deviceProperty, string deviceValue);
        int RegisterApp();
        int UnregisterApp();
    }
}
