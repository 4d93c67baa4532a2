/*
 * Contract for searching artists by term: it exposes an observable suggestion list, loading and
 * no-result flags, a settable selection with an Artist event, and cancellable async lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Nokia.Music.Types;

namespace GarvaTo.Features.Search
{
    public interface ISuggestionsEngine
    {
        event Action<Artist> SelectedSuggestionChanged;

        string SearchTerm { get; set; }

        ObservableCollection<Artist> Suggestions { get; }

        Artist SelectedSuggestion { get; set; }

        bool NoResults { get; }

        bool IsLoading { get; }

        /// <summary>
        /// Both lookups default to ten results.
        /// </summary>
        Task<IList<Artist>> GetArtistSuggestionsAsync(string searchTerm, int maxResults = 10);

        Task<IList<string>> GetSuggestionsAsync(string searchTerm, int maxResults = 10);

        void ClearResults();

        void CancelSearch();
    }
}
