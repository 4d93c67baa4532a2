/*
 * Builds a RecentSearches list for one cache file from the injected serialiser and logger; the
 * serialiser must be set before Create, since the constructor throws on a null serialiser.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Search
{
    public sealed class RecentSearchFactory : IRecentSearchFactory
    {
        #region Injected Dependencies

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        #endregion Injected Dependencies

        public IRecentSearches Create(string cacheFilename)
        {
            return new RecentSearches(Serialiser, cacheFilename, ClientLogger);
        }
    }
}
