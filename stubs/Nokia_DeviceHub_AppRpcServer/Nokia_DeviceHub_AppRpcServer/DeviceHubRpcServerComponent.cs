// Stand-in for the native RPC server: holds the app's callback so the simulated service can call it.
namespace Nokia_DeviceHub_AppRpcServer
{
    public sealed class DeviceHubRpcServerComponent : IDeviceHubServerComponent
    {
        public void RegisterServer(IApplicationCallback callback)
        {
            ServiceChannel.Callback = callback;
        }

        public void UnregisterServer()
        {
            ServiceChannel.Callback = null;
        }
    }
}
