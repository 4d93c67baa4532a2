// Stand-in for Windows.Media.SoundLevel (Windows Runtime).
namespace Windows.Media
{
    public enum SoundLevel
    {
        Muted = 0,
        Low = 1,
        Full = 2,
    }
}
