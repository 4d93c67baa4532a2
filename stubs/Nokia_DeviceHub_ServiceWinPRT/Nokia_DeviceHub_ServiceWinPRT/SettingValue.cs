// Stand-in for the native service component's on/off setting value.
namespace Nokia_DeviceHub_ServiceWinPRT
{
    public enum SettingValue
    {
        NotSet = 0,
        On = 1,
        Off = 2
    }
}
