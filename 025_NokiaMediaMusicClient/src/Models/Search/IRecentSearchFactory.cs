/*
 * Creates a recent searches store tied to a cache file name.
 */
namespace Nokia.Media.MusicClient.Models.Search
{
    public interface IRecentSearchFactory
    {
        IRecentSearches Create(string cacheFilename);
    }
}
