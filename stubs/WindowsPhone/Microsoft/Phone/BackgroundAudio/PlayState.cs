// Stand-in for Microsoft.Phone.BackgroundAudio.PlayState (the phone's background audio player states).
namespace Microsoft.Phone.BackgroundAudio
{
    public enum PlayState
    {
        Stopped = 0,
        Paused = 1,
        Playing = 2,
        BufferingStarted = 3,
        BufferingStopped = 4,
        TrackReady = 5,
        TrackEnded = 6,
        Rewinding = 7,
        FastForwarding = 8,
        Shutdown = 9,
        Error = 10,
        Unknown = 11,
        Buffering = 12,
        DataProviderCreated = 13
    }
}
