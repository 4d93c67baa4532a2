namespace Nokia.Music.Features.Player
{
    /// <summary>
    /// Values are set explicitly, so existing numbers must not be changed; Unknown is zero.
    /// </summary>
    public enum PlayerAction
    {
        Unknown,
        Play = 4,
        Complete = 1,
        SkipBackwards = 2,
        SkipForwards = 3,
        Stop = 5,
        // Members the callers name that this enum lacked, added after the existing ones.
        End = Complete,
        Skip = SkipForwards,
    }
}
