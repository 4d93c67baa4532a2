// Stand-in for Xamarin.Android's Android.Media.Stream (audio stream types).
namespace Android.Media
{
    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Music = 3,
        Alarm = 4,
        Notification = 5,
    }
}
