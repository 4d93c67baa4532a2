namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// Used when search term suggestions are wanted rather than artists
    /// </summary>
    public sealed class StoreSearchSuggestions : SearchSuggestions, IStoreSearchSuggestions
    {
        public override bool SuggestOnlyArtists
        {
            get { return false; }
        }
    }
}
