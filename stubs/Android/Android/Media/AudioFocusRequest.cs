// Stand-in for Xamarin.Android's Android.Media.AudioFocusRequest (result of requestAudioFocus).
namespace Android.Media
{
    public enum AudioFocusRequest
    {
        Failed = 0,
        Granted = 1,
    }
}
