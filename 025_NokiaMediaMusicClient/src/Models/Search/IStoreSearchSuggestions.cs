namespace Nokia.Media.MusicClient.Models.Search
{
    /// <summary>
    /// Type-ahead suggestions of the store search.
    /// </summary>
    public interface IStoreSearchSuggestions : ISearchSuggestions
    {
    }
}
