namespace Nokia.Media.MusicClient.Models.Search
{

    /// <summary>
    /// used when only artist suggestions are needed
    /// </summary>
    public sealed class ArtistSearchSuggestions : SearchSuggestions, IArtistSearchSuggestions
    {
        /// <summary>
        /// Selects the artist-only suggestion call in the base Search.
        /// </summary>
        public override bool SuggestOnlyArtists
        {
            get { return true; }
        }
    }
}
