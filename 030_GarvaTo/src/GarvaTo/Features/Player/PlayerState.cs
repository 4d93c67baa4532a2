namespace GarvaTo.Features.Player
{
    /// <summary>
    /// NotInitialized is 0, so an unset state reads as not initialized.
    /// </summary>
    public enum PlayerState
    {
        NotInitialized = 0,
        Closed,
        Opening,
        Buffering,
        Playing,
        Paused,
        Stopped,
        Error,
        Null = NotInitialized,
        // Members the callers name that this enum lacked, added after the existing ones.
        Idle = 8,
        PreBuffering = 9,
        Preparing = 10,
        Ready = 11,
        Starting = 12
    }
}
