// Stand-in for Windows.UI.Xaml.Media.AudioCategory (Windows Runtime).
namespace Windows.UI.Xaml.Media
{
    public enum AudioCategory
    {
        Other = 0,
        ForegroundOnlyMedia = 1,
        BackgroundCapableMedia = 2,
        Communications = 3,
        Alerts = 4,
        SoundEffects = 5,
        GameEffects = 6,
        GameMedia = 7,
    }
}
