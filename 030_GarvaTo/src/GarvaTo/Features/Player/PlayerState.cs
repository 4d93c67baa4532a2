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
        Error
    }
}
