namespace Nokia.Music.Features.UserHistory
{
    /// <summary>
    /// This is a read and write switch for user history analytics. It is separate from
    /// IUserAnalytics, which does the logging.
    /// </summary>
    public interface IAnalyticsSettings
    {
        /// <summary>
        /// Determines if Music's user history analytics is enabled.
        /// </summary>
        bool MusicAnalyticsEnabled { get; set; }
    }
}
