namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Kind of playback reported to analytics.
    /// </summary>
    public enum AnalyticsActionTypeEnum
    {
        OnlineRadioPlayback = 0,
        OfflineRadioPlayback = 1,
        LocalPlayback = 2
    }
}
