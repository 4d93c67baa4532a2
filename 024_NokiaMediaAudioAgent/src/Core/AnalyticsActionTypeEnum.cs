namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Kind of playback reported to analytics.
    /// </summary>
    public enum AnalyticsActionTypeEnum
    {
        OnlineRadioPlayback = 0,
        OfflineRadioPlayback = 1,
        LocalPlayback = 2,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        Error,
        OfflinePlayback = OfflineRadioPlayback,
        RadioPlayback = OnlineRadioPlayback
    }
}
