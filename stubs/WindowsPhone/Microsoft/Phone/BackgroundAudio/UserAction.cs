// Stand-in for Microsoft.Phone.BackgroundAudio.UserAction (what the user asked of the background audio player).
namespace Microsoft.Phone.BackgroundAudio
{
    public enum UserAction
    {
        Stop = 1,
        Pause = 2,
        Play = 3,
        SkipNext = 4,
        SkipPrevious = 5,
        FastForward = 6,
        Rewind = 7,
        Seek = 8
    }
}
