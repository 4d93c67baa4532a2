// Stand-in for the native RPC server's device state enumeration (names as the app's callers use them).
namespace Nokia_DeviceHub_AppRpcServer
{
    public enum DEVICE_STATE
    {
        DEVICE_STATE_UNKNOWN = 0,
        UNKNOWN = DEVICE_STATE_UNKNOWN,
        DEVICE_STATE_FOUND = 1,
        DEVICE_STATE_MISSING = 2,
        DEVICE_STATE_PAIRING = 3,
        PAIRING = DEVICE_STATE_PAIRING,
        DEVICE_STATE_PAIRED = 4,
        PAIRED = DEVICE_STATE_PAIRED,
        DEVICE_STATE_UNPAIRED = 5,
        DEVICE_STATE_CONNECTED = 6,
        CONNECTED = DEVICE_STATE_CONNECTED,
        DEVICE_STATE_DISCONNECTED = 7,
        DEVICE_STATE_UNAVAILABLE = 8,
        DEVICE_STATE_UNKNOWN_BLE = 9
    }
}
