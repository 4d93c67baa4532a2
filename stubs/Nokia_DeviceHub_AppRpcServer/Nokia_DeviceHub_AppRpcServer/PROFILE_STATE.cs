// Stand-in for the native RPC server's profile connection state enumeration.
namespace Nokia_DeviceHub_AppRpcServer
{
    public enum PROFILE_STATE
    {
        PROFILE_STATE_UNKNOWN = 0,
        PROFILE_STATE_CONNECTED = 1,
        PROFILE_STATE_DISCONNECTED = 2
    }
}
