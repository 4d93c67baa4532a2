// Stand-in for Xamarin.Android's Android.Media.RemoteControlPlayState (RemoteControlClient.PLAYSTATE_*).
namespace Android.Media
{
    public enum RemoteControlPlayState
    {
        Stopped = 1,
        Paused = 2,
        Playing = 3,
        Buffering = 8,
    }
}
