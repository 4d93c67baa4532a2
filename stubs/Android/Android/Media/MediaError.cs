// Stand-in for Xamarin.Android's Android.Media.MediaError.
namespace Android.Media
{
    public enum MediaError
    {
        Unknown = 1,
        ServerDied = 100,
        NotValidForProgressivePlayback = 200,
        Io = -1004,
        Malformed = -1007,
        Unsupported = -1010,
        TimedOut = -110,
    }
}
