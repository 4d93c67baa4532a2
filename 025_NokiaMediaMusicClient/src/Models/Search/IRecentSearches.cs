/*
 * Holds an observable collection of past searches and records a new search term.
 */
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Media.MusicClient.Models.Search
{
    public interface IRecentSearches
    {
        OptimisedObservableCollection<string> Searches { get; }

        void Search(string searchterm);
    }
}
