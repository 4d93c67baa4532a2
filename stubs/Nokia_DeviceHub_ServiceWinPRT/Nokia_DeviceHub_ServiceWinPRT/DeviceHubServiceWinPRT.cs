// Stand-in for the native service component's helper object that the App creates.
namespace Nokia_DeviceHub_ServiceWinPRT
{
    public sealed class DeviceHubServiceWinPRT
    {
    }
}
