// Stand-in for Xamarin.Android's Android.Views.Keycode.
namespace Android.Views
{
    public enum Keycode
    {
        Unknown = 0,
        Home = 3,
        Back = 4,
        Call = 5,
        Enter = 66,
        Del = 67,
        Menu = 82,
        Search = 84,
        MediaPlayPause = 85,
        MediaStop = 86,
        MediaNext = 87,
        MediaPrevious = 88,
        MediaRewind = 89,
        MediaFastForward = 90,
        Headsethook = 79,
        MediaPlay = 126,
        MediaPause = 127,
        VolumeUp = 24,
        VolumeDown = 25,
    }
}
