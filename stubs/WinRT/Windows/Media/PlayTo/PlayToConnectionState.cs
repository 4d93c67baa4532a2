// Stand-in for Windows.Media.PlayTo.PlayToConnectionState (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public enum PlayToConnectionState
    {
        Disconnected = 0,
        Connected = 1,
        Rendering = 2,
    }
}
