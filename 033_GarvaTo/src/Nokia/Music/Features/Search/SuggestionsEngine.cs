using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Search
{
    /// <summary>
    /// Class that generates search suggestions based on entering a substring of an entity.
    /// </summary>
    public sealed class SuggestionsEngine : Cirrious.MvvmCross.ViewModels.MvxNotifyPropertyChanged, ISuggestionsEngine
    {
        /// <summary>
        /// The music client to use.
        /// </summary>
        private readonly IMusicClient _musicClient;

        /// <summary>
        /// The shared error service.
        /// </summary>
        private readonly IErrorDisplayer _errorService;

        /// <summary>
        /// The shared dispatcher.
        /// </summary>
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// The suggestion padlock.
        /// </summary>
        private readonly object _suggestionPadlock = new object();
        
        /// <summary>
        /// Non-null only while a background loop runs. FetchSuggestions starts a loop only when
        /// this is null, and KillEngine sets it back to null.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// The suggestions.
        /// </summary>
        private readonly OptimisedObservableCollection<Music.Types.Artist> _suggestions = new OptimisedObservableCollection<Music.Types.Artist>();

        /// <summary>
        /// The latest search term.
        /// </summary>
        private string _latestSearchTerm;

        /// <summary>
        /// Initializes a new instance of the <see cref="SuggestionsEngine"/> class.
        /// </summary>
        /// <param name="musicClient">The music client to use.</param>
        /// <param name="errorService">The error service to use.</param>
        /// <param name="dispatcher">The dispatcher to use.</param>
        public SuggestionsEngine(IMusicClient musicClient, IErrorDisplayer errorService, IDispatcher dispatcher)
        {
            _musicClient = musicClient;
            _errorService = errorService;
            _dispatcher = dispatcher;
            PropertyChanged += OnPropertyChanged;
            // Moves the term from null to empty and raises one change. The handler's empty branch
            // then assigns the same value, which raises nothing further.
            SearchTerm = string.Empty;
        }

        /// <summary>
        /// Event fired when a suggestion from the list is selected.
        /// </summary>
        public event Action<Music.Types.Artist> SelectedSuggestionChanged;

        /// <summary>
        /// Gets a collection of suggestions for a given search term.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Music.Types.Artist> Suggestions
        {
            get { return _suggestions; }
        }

        /// <summary>
        /// Gets or sets the search term being displayed.
        /// </summary>
        public string SearchTerm
        {
            get { return _searchTerm; }
            set
            {
                if (_searchTerm != value)
                {
                    _searchTerm = value;
                    RaisePropertyChanged(() => SearchTerm);
                }
            }
        } 

        /// <summary>
        /// The search term being displayed.
        /// </summary>
        private string _searchTerm;

        /// <summary>
        /// Gets or sets the selected suggestion entity.
        /// </summary>
        public Music.Types.Artist SelectedSuggestion
        {
            get { return _selectedSuggestion; }
            set
            {
                _selectedSuggestion = value;
                if (SelectedSuggestionChanged != null)
                {
                    SelectedSuggestionChanged(value);
                }

                // Clearing the term raises a change that starts no fetch, because the term is
                // empty.
                SearchTerm = string.Empty;
                NoResults = false;
            }
        } 

        /// <summary>
        /// The selected suggestion entity.
        /// </summary>
        private Music.Types.Artist _selectedSuggestion;

        /// <summary>
        /// Gets a value indicating whether [no results].
        /// </summary>
        public bool NoResults
        {
            get { return _noResults; }
            set
            {
                if (!Equals(_noResults, value))
                {
                    _noResults = value;
                    RaisePropertyChanged(() => NoResults);
                }
            }
        } 

        /// <summary>
        /// Whether [no results].
        /// </summary>
        private bool _noResults;

        /// <summary>
        /// Gets a value indicating whether this instance is loading.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (!Equals(_isLoading, value))
                {
                    _isLoading = value;
                    RaisePropertyChanged(() => IsLoading);
                }
            }
        } 

        /// <summary>
        /// The loading flag.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Fetches the suggested results for a given search term.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        public void FetchSuggestions(string searchTerm)
        {
            if (!string.IsNullOrEmpty(searchTerm))
            {
                lock (_suggestionPadlock)
                {
                    // A whitespace-only term trims to empty, and the loop then skips the fetch for
                    // it.
                    _latestSearchTerm = searchTerm.Trim();

                    // Only one loop runs at a time. Later calls just replace the latest term and
                    // pulse.
                    if (_cancellationTokenSource == null)
                    {                
                        _cancellationTokenSource = new CancellationTokenSource();
                        Task.Factory.StartNew(() => SuggestionEngine(), _cancellationTokenSource.Token);
                    }

                    // Wakes a loop that is waiting in SuggestionEngine so it reads the new term.
                    Monitor.Pulse(_suggestionPadlock);
                }
            }
        }

        /// <summary>
        /// Gets a list of artists from a search term.
        /// </summary>
        /// <param name="searchTerm">The search term to fetch artists from.</param>
        /// <param name="maxResults">The maximum number of artists to retrieve.</param>
        /// <returns>A task that returns the artists retrieved.</returns>
        public async Task<IList<Music.Types.Artist>> GetArtistSuggestionsAsync(string searchTerm, int maxResults = 10)
        {
            ListResponse<Music.Types.Artist> artistsResponse = await _musicClient.GetMusicArtistSuggestionsAsync(searchTerm, maxResults);
            // Failure gives null rather than an exception.
            return artistsResponse.Succeeded ? artistsResponse.Result : null;
        }

        /// <summary>
        /// Fetches the given search term's suggestions.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        /// <param name="maxResults">The maximum number of artists to fetch.</param>
        public async Task FetchSuggestionsAsync(string searchTerm, int maxResults = 3)
        {
            IsLoading = true;

            var suggestionsResponse = await _musicClient.GetMusicArtistSuggestionsAsync(searchTerm, maxResults);
            if (suggestionsResponse.Succeeded)
            {
                UpdateSuggestions(suggestionsResponse.Result);
            }
            else
            {
                // On failure the current suggestions stay as they are and only the error is shown.
                _errorService.ShowGarvaToError(suggestionsResponse.AsGarvaToError(), "SE1");
            }

            IsLoading = false;
        }

        /// <summary>
        /// The suggestion engine.
        /// </summary>
        private async Task SuggestionEngine()
        {
            while (_cancellationTokenSource != null && !_cancellationTokenSource.Token.IsCancellationRequested)
            {
                // Store the latest search term
                var searchTerm = _latestSearchTerm;

                Logger.Debug(this, "Suggestion engine received: '{0}'", searchTerm);

                // Debounce
                await Task.Delay(10);

                if (!string.Equals(searchTerm, _latestSearchTerm, StringComparison.Ordinal))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(searchTerm))
                {
                    await FetchSuggestionsAsync(searchTerm);
                }

                bool lockTaken = false;
                // lockTaken lets the finally block exit the monitor only if Enter succeeded.
                try
                {
                    Monitor.Enter(_suggestionPadlock, ref lockTaken);
                    if (!string.Equals(searchTerm, _latestSearchTerm, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    // Waits up to 10000 ms for a pulse. With no new term in that time the loop
                    // stops, and the next FetchSuggestions starts a fresh one.
                    if (!Monitor.Wait(_suggestionPadlock, 10000))
                    {
                        // No new operation, kill engine
                        KillEngine();
                        return;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_suggestionPadlock);
                    }
                }
            }

            // Also reached when the source was cancelled or set to null by KillEngine.
            KillEngine();
        }

        /// <summary>
        /// Clears the results.
        /// </summary>
        public void ClearResults()
        {
            // Stopping the loop first keeps it from fetching more results after the list is
            // cleared.
            KillEngine();
            InvokeOnMainThread(() =>
            {
                Suggestions.Clear();
                RaisePropertyChanged(() => Suggestions);
            });
            // An empty list under a non-empty term reads as "no results"; under an empty term it
            // does not.
            NoResults = SearchTerm != string.Empty;
        }

        /// <summary>
        /// Updates the suggestions.
        /// </summary>
        /// <param name="suggestions">The suggestions.</param>
        private void UpdateSuggestions(IList<Music.Types.Artist> suggestions)
        {
            // A result equal item for item, in order, to the shown list is skipped, so the UI
            // collection is not replaced needlessly.
            if (suggestions != null
                && suggestions.Count > 0 && Suggestions.Count == suggestions.Count
                && !Suggestions.Where((s, i) => !Equals(suggestions[i], s)).Any())
            {
                return;
            }

            if (suggestions != null && suggestions.Count > 0)
            {
                NoResults = false;
                // The collection is replaced on the UI thread through the dispatcher.
                _dispatcher.ToUi(() => _suggestions.ReplaceWith(suggestions));
            }
            else
            {
                InvokeOnMainThread(Suggestions.Clear);
                NoResults = SearchTerm != string.Empty;
            }
        }

        /// <summary>
        /// Stops the search suggestion engine from running.
        /// </summary>
        private void KillEngine()
        {
            if (_cancellationTokenSource != null)
            {
                // Cancel comes before the null assignment, so a running loop sees the token as
                // cancelled or the field as null and exits.
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Called when a property on this instance has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SearchTerm")
            {
                if (!string.IsNullOrEmpty(SearchTerm))
                {
                    FetchSuggestions(SearchTerm);
                }
                else
                {
                    // A null term becomes empty. That assignment raises one more change, which
                    // lands here with an empty term and assigns the same value, so the recursion
                    // ends.
                    SearchTerm = string.Empty;
                }
            }
        }
    }
}
