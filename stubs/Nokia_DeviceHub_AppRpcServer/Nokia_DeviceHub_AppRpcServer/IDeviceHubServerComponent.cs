// Stand-in for the native RPC server interface through which the service calls the app back.
namespace Nokia_DeviceHub_AppRpcServer
{
    public interface IDeviceHubServerComponent
    {
        void RegisterServer(IApplicationCallback callback);
        void UnregisterServer();
    }
}
