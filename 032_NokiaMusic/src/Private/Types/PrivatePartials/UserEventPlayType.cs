namespace Nokia.Music.Private.Types.PrivatePartials
{
    /// <summary>
    /// How the playback that a user event reports was started, for analytics.
    /// </summary>
    public enum UserEventPlayType
    {
        Default,
        Radio,
        OnDemand,
        Offline,
        UserPlaylistQueued,
    }
}
