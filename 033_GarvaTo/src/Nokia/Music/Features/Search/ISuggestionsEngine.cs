namespace Nokia.Music.Features.Search
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Nokia.Music.Types;

    /// <summary>
    /// View model representing artist name suggestions.
    /// </summary>
    public interface ISuggestionsEngine
    {
        /// <summary>
        /// Raised when selection of a suggestion changes.
        /// </summary>
        event Action<Artist> SelectedSuggestionChanged;

        /// <summary>
        /// Gets or sets the search term.
        /// </summary>
        string SearchTerm
        {
            // The search term can be set on its own; fetching is a separate call.
            get;
            set;
        }

        /// <summary>
        /// Gets suggestions associated with the search term.
        /// </summary>
        ObservableCollection<Artist> Suggestions
        {
            // Only a getter is given, so callers read and observe this collection but cannot
            // replace it.
            get;
        }

        /// <summary>
        /// Gets or sets the selected suggestion.
        /// </summary>
        Artist SelectedSuggestion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether suggestions were found.
        /// </summary>
        bool NoResults
        {
            // Indicates that a search finished with no suggestions; it is distinct from IsLoading.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether results are loading.
        /// </summary>
        bool IsLoading
        {
            // True while a fetch is in progress.
            get;
        }

        /// <summary>
        /// Fetch suggestions based on the given search term.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        void FetchSuggestions(string searchTerm);

        /// <summary>
        /// Asynchronously fetches suggestions based on the given search term.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        /// <param name="maxResults">Optional. Sets the maximum number of results to fetch. Defaults to 3.</param>
        /// <returns>A task that completes once the search operation has finished.</returns>
        Task FetchSuggestionsAsync(string searchTerm, int maxResults = 3);

        /// <summary>
        /// Gets a list of artist suggestions associated with the given <paramref name="searchTerm"/>.
        /// </summary>
        /// <param name="searchTerm">The search term to search artists for.</param>
        /// <param name="maxResults">Optional. Sets the maximum number of results results to fetch. Defaults to 10.</param>
        /// <returns>A task which will produce a list of artists when the search operation has completed.</returns>
        Task<IList<Artist>> GetArtistSuggestionsAsync(string searchTerm, int maxResults = 10);

        /// <summary>
        /// Clear results of the last search.
        /// </summary>
        void ClearResults();
    }
}
