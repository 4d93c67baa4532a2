namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// Type-ahead suggestions of artist names (artist radio creation).
    /// </summary>
    public interface IArtistSearchSuggestions : ISearchSuggestions
    {
    }
}
