// Stand-in for Windows Phone's Microsoft.Phone.Tasks.ConnectionSettingsType.
namespace Microsoft.Phone.Tasks
{
    public enum ConnectionSettingsType
    {
        WiFi = 0,
        Bluetooth = 1,
        Cellular = 2,
        AirplaneMode = 3,
    }
}
