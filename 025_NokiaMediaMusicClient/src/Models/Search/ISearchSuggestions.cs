/*
 * Provides search suggestions in an observable collection, with an asynchronous Search, a Clear
 * and a SearchCompleted event.
 */
using Nokia.Music.Features.Utilities.Collections;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Search
{
    public interface ISearchSuggestions
    {
        event EventHandler<SearchSuggestionsEventArgs> SearchCompleted;

        OptimisedObservableCollection<string> Suggestions { get; }

        void Clear();
        Task Search(string searchTerm);
    }
}
