namespace Nokia.Music.Features.Player
{
    /// <summary>
    /// Player lifecycle states.
    /// </summary>
    public enum PlayerState
    {
        Closed,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Error,
        // Members the callers name that this enum lacked, added after the existing ones.
        StoppedWithError = 7,
    }
}
