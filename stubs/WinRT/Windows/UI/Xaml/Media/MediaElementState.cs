// Stand-in for Windows.UI.Xaml.Media.MediaElementState (Windows Runtime).
namespace Windows.UI.Xaml.Media
{
    public enum MediaElementState
    {
        Closed = 0,
        Opening = 1,
        Buffering = 2,
        Playing = 3,
        Paused = 4,
        Stopped = 5,
    }
}
