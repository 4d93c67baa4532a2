// Stand-in for the native RPC server's pairing result enumeration.
namespace Nokia_DeviceHub_AppRpcServer
{
    public enum PAIRING_RESULT
    {
        SUCCESS = 0,
        FAILURE = 1,
        CANCELLED = 2
    }
}
