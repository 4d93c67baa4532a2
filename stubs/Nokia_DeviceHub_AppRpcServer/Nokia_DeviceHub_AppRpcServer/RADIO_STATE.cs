// Stand-in for the native RPC server's Bluetooth radio state enumeration (names as the app's callers use them).
namespace Nokia_DeviceHub_AppRpcServer
{
    public enum RADIO_STATE
    {
        RADIO_STATE_UNKNOWN = 0,
        RADIO_STATE_OFF = 1,
        RADIO_TURNED_OFF = RADIO_STATE_OFF,
        BluetoothRadioStateDisabled = RADIO_STATE_OFF,
        RADIO_STATE_ON = 2,
        RADIO_TURNED_ON = RADIO_STATE_ON,
        RADIO_STATE_INVALID = 3,
        BluetoothRadioStateError = RADIO_STATE_INVALID,
        POWERING_ON = 4,
        POWERING_OFF = 5
    }
}
