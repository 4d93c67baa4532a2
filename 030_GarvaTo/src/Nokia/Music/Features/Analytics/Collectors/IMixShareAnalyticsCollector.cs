namespace Nokia.Music.Features.Analytics.Collectors
{
    /// <summary>
    /// Analytics collector for shared mixes.
    /// </summary>
    public interface IMixShareAnalyticsCollector
    {
        /// <summary>
        /// Submits analytics for sharing a mix.
        /// </summary>
        /// <param name="linkId">The link id of the mix.</param>
        /// <param name="shareApplicationName">The name of the application used to share the mix.</param>
        void Submit(string linkId, string shareApplicationName = null);
    }
}
