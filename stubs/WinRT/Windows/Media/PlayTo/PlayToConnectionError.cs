// Stand-in for Windows.Media.PlayTo.PlayToConnectionError (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public enum PlayToConnectionError
    {
        None = 0,
        DeviceNotResponding = 1,
        DeviceError = 2,
        DeviceLocked = 3,
        ProtectedPlaybackFailed = 4,
    }
}
