namespace GarvaTo.ViewModels.Search
{
    /// <summary>
    /// Search results tabs in the Pano view.
    /// </summary>
    public enum SearchResultTab
    {
        /// <summary>
        /// The Track tab displaying track search results and happens to be the default tab.
        /// </summary>
        Tracks,

        /// <summary>
        /// The Album tab showing album search results.
        /// </summary>
        Albums,

        /// <summary>
        /// The Artist tab showing artist search results.
        /// </summary>
        Artists
    }
}
