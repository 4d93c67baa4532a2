// Stand-in for Windows.ApplicationModel.Background.BackgroundAccessStatus (Windows Runtime).
namespace Windows.ApplicationModel.Background
{
    public enum BackgroundAccessStatus
    {
        Unspecified = 0,
        AllowedWithAlwaysOnRealTimeConnectivity = 1,
        AllowedMayUseActiveRealTimeConnectivity = 2,
        Denied = 3,
    }
}
