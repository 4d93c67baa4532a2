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
        Error
    }
}
