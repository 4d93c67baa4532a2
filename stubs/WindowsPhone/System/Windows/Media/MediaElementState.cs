// Stand-in for System.Windows.Media.MediaElementState (Silverlight for Windows Phone).
namespace System.Windows.Media
{
    public enum MediaElementState
    {
        Closed,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Individualizing,
        AcquiringLicense
    }
}
