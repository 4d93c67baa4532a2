namespace GarvaTo.Features.Types.Radio
{
    /// <summary>
    /// Defines available view states for the Create Radio Mix page.
    /// </summary>
    public enum CreateRadioViewState
    {
        /// <summary>
        /// The form is displaying recent user artist seeds.
        /// </summary>
        RecentMixes,

        /// <summary>
        /// The form is being used to specify artist seeds.
        /// </summary>
        ArtistSeeds,

        /// <summary>
        /// The form is displaying artist search results.
        /// </summary>
        SearchResults,

        /// <summary>
        /// The form is displaying artist search results, but there are no results.
        /// </summary>
        SearchNoResults
    }
}
