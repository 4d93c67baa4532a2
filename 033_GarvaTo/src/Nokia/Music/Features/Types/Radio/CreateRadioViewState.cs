namespace Nokia.Music.Features.Types.Radio
{
    /// <summary>
    /// Defines the views controlled by the CreateAMixViewModel:
    /// 'Recently Created Mixes list', 'GarvaTo seed artist selection', 'Artist search results' and 'Artist suggestions'
    /// </summary>
    public enum CreateRadioViewState
    {
        /// <summary>
        /// Recently created mixes list
        /// </summary>
        RecentMixes,

        /// <summary>
        /// GarvaTo seed artist selection
        /// </summary>
        ArtistSeeds,

        /// <summary>
        /// Artist search results
        /// </summary>
        SearchResults,

        /// <summary>
        /// Artist search no results
        /// </summary>
        SearchNoResults,
        // Members the callers name that this enum lacked, added after the existing ones.
        MixView = 4,
        Search = 5,
    }
}
