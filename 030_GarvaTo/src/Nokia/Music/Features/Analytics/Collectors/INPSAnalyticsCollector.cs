namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Submits a user score; the comments and email may be left out.
    /// </summary>
    public interface INPSAnalyticsCollector
    {
        /// <summary>
        /// Submit NPS analytics.
        /// </summary>
        /// <param name="score">User provided score.</param>
        /// <param name="comments">Optional user comments.</param>
        /// <param name="email">Optional user email.</param>
        void Submit(int score, string comments, string email);
    }
}
