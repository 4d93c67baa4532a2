namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Reports app start analytics.
    /// </summary>
    public interface IAppStartAnalyticsCollector
    {
        /// <summary>
        /// Gets called to calculate the time it took to become ready (enough to be able to start playing)
        /// and notify analytics.
        /// </summary>
        void RegisterAppReady();
    }
}
