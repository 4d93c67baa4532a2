// Stand-in for Xamarin.Android's Android.Media.MediaInfo.
namespace Android.Media
{
    public enum MediaInfo
    {
        Unknown = 1,
        BufferingStart = 701,
        BufferingEnd = 702,
    }
}
