/*
 * Drives an artist picker. Each change to the search term feeds a background suggestion loop that
 * debounces input, fetches text suggestions and then waits for the next term. An explicit search
 * fetches artist results with images. The loop and OnGetSuggestionsCommand share _latestSearchTerm
 * and _cancellationTokenSource under _suggestionPadlock. OnGetSuggestionsCommand writes the term,
 * starts the loop when none is running and pulses the lock; KillEngine cancels and drops the token
 * source to stop it. Results reach the lists through UI dispatches, and picking an artist or
 * receiving a FavouritePickerDismissedEvent clears the search state.
 */
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models;
using Nokia.Entertainment.Music.Client.Models.Favourites;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using IEventAggregator = Nokia.Entertainment.Music.Client.PubSub.IEventAggregator;
namespace Nokia.Entertainment.Music.Client.ViewModels.Favourites
{
    /// <summary>
    /// Inherits radio view-model plumbing but reports delete, offline and refresh as hidden and
    /// does nothing when network status changes.
    /// </summary>
    internal sealed class ArtistPickerViewModel : RadioViewModelBase, PubSub.IHandle<FavouritePickerDismissedEvent>
    {
        /// <summary>
        /// Guards _latestSearchTerm and _cancellationTokenSource, and is also the monitor the
        /// suggestion loop waits on and OnGetSuggestionsCommand pulses.
        /// </summary>
        private readonly object _suggestionPadlock = new object();
        private bool _showArtistSearchError;

        /// <summary>
        /// Non-null while a suggestion loop is meant to run; KillEngine cancels and nulls it, so
        /// the next non-blank term starts a fresh loop.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Trimmed copy of the newest search term, which the suggestion loop compares against to
        /// detect newer input.
        /// </summary>
        private string _latestSearchTerm;
        private string _searchTerm;
        private string _stateName;

        private IEventAggregator _eventAggregator;

        public ArtistPickerViewModel(IDispatcher dispatcher, IUserEntitlements user) : base(dispatcher, user)
        {
            ArtistTextSuggestionsList = new OptimisedObservableCollection<string>();
            // Any change to either suggestion list hides the search error through
            // OnArtistSearchSuggestionsChanged.
            ArtistTextSuggestionsList.CollectionChanged += OnArtistSearchSuggestionsChanged;

            ArtistImageSuggestionsList = new OptimisedObservableCollection<SelectableArtist>();
            ArtistImageSuggestionsList.CollectionChanged += OnArtistSearchSuggestionsChanged;

            SelectedArtists = new OptimisedObservableCollection<ICreateArtist>();

            GetSuggestionsCommand = new DelegateCommand(OnGetSuggestionsCommand);
            SuggestionSelectedCommand = new DelegateCommand<string>(OnSuggestionSelectedCommand);
            AddFavouriteArtistCommand = new DelegateCommand<SelectableArtist>(OnAddFavouriteArtistCommand);
        }

        [Inject]
        public IEventAggregator EventAggregator
        {
            get
            {
                return _eventAggregator;
            }

            set
            {
                // Subscribing registers this instance for FavouritePickerDismissedEvent; a null
                // assignment just stores null.
                _eventAggregator = value;

                if (value != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }

        [Inject]
        public IArtistSearchSuggestions ArtistSearchSuggestions { private get; set; }

        [Inject]
        public IStoreItemSearchProvider StoreItemSearchProvider { private get; set; }

        public OptimisedObservableCollection<ICreateArtist> SelectedArtists { get; private set; }

        public ICommand GetSuggestionsCommand { get; private set; }

        public ICommand SuggestionSelectedCommand { get; private set; }

        public ICommand AddFavouriteArtistCommand { get; private set; }

        public string StateName
        {
            get
            {
                return _stateName;
            }

            set
            {
                SetProperty(ref _stateName, value);
            }
        }

        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }

            set
            {
                // Every assignment re-runs the suggestion path, including a same-value assignment
                // or one made by Search, so image results are cleared and the loop is fed the
                // term.
                SetProperty(ref _searchTerm, value);
                OnGetSuggestionsCommand();
            }
        }

        public bool ShowArtistSearchError
        {
            get
            {
                return _showArtistSearchError;
            }

            private set
            {
                SetProperty(ref _showArtistSearchError, value);
            }
        }

        public override bool ShowDelete
        {
            get
            {
                return false;
            }
        }

        public override bool ShowOffline
        {
            get
            {
                return false;
            }
        }

        public override bool ShowRefresh
        {
            get
            {
                return false;
            }
        }

        protected override RadioPlaySource RadioSource
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        protected override Task NetworkStatusChangedHook()
        {
            return TaskUtility.NoOperation();
        }

        public OptimisedObservableCollection<string> ArtistTextSuggestionsList { get; private set; }

        public OptimisedObservableCollection<SelectableArtist> ArtistImageSuggestionsList { get; private set; }

        private void OnAddFavouriteArtistCommand(SelectableArtist musicArtist)
        {
            // Clears the lists and stops the loop before the chosen artist is published.
            ClearArtistSearch();
            EventAggregator.Publish(new FavouriteArtistPickedEvent(musicArtist));
        }

        private void OnSuggestionSelectedCommand(string searchTerm)
        {
            Search(searchTerm);
        }

        /// <summary>
        /// Runs until cancelled or idle: it reads the newest term, waits 10 ms, skips the term if a
        /// newer one arrived, and otherwise fetches suggestions and then blocks on the monitor
        /// until pulsed. For example, typing "ab" then "abc" within 10 ms makes the first pass skip
        /// "ab" and fetch only "abc". A case-only change such as "abba" to "Abba" counts as the
        /// same term and causes no new fetch.
        /// </summary>
        private async void PredictionEngine()
        {
            Logger.Debug(this, "Starting suggestion engine");
            // Captured so the check after the fetch sees the source this loop started with, even
            // after KillEngine nulls the field.
            var cancellationTokenSource = _cancellationTokenSource;

            while (_cancellationTokenSource != null && !_cancellationTokenSource.Token.IsCancellationRequested)
            {
                var location = _latestSearchTerm;
                Logger.Debug(this, "Suggestion engine received: '{0}'", location);

                // wait up to 10 ms to see if the user is done typing the search and this is the final
                // search key to be handled
                Logger.Debug(this, "Sleeping suggestion engine, in case more input arrives...");
                await Task.Delay(10);

                // Search for key and update results
                if (!string.Equals(location, _latestSearchTerm, StringComparison.OrdinalIgnoreCase))
                {
                    // there's already new input, skip this one
                    Logger.Debug(this, "Looping suggestion engine, as '{0}' replaced by '{1}'", location, _latestSearchTerm);
                    continue;
                }

                var artists = await ArtistSearchSuggestions.GetSuggestions(location);
                // A stop requested while the fetch was pending discards its results instead of
                // writing them to the lists.
                if (cancellationTokenSource == null || cancellationTokenSource.Token.IsCancellationRequested)
                {
                    return;
                }

                if (artists != null)
                {
                    artists = artists.Select(x => x.ToTitleCase()).ToList();
                }

                UpdateArtistSuggestions(artists);
                lock (_suggestionPadlock)
                {
                    // wait until there is more input
                    if (!string.Equals(location, _latestSearchTerm, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    Logger.Debug(this, "Waiting suggestion engine for new input");
                    // With no new input for 10 seconds the loop stops itself, and the next term
                    // starts a new one.
                    if (!Monitor.Wait(_suggestionPadlock, 10000))
                    {
                        KillEngine();
                        return;
                    }
                }
            }

            KillEngine();
        }

        private void OnGetSuggestionsCommand()
        {
            ShowArtistSearchError = false;
            // Image results from an earlier search are dropped as soon as the term changes.
            ArtistImageSuggestionsList.Clear();

            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                // A blank or whitespace term stops the loop instead of fetching suggestions.
                ClearArtistSearch();
                return;
            }

            lock (_suggestionPadlock)
            {
                Logger.Debug(this, "Adding to suggestion engine: '{0}'", SearchTerm);

                _latestSearchTerm = SearchTerm.Trim();

                if (_cancellationTokenSource == null)
                {
                    Logger.Debug(this, "Invoking suggestion engine");
                    _cancellationTokenSource = new CancellationTokenSource();
                    // PredictionEngine is async void, so the task returned by StartNew stops
                    // tracking the loop after its first await.
                    Task.Factory.StartNew(PredictionEngine, _cancellationTokenSource.Token);
                }

                // Wakes a loop blocked in Monitor.Wait. With no waiter the pulse is lost, which
                // the loop covers by comparing terms before it waits.
                Monitor.Pulse(_suggestionPadlock);
            }
        }

        internal void SearchNow()
        {
            Search(SearchTerm);
        }

        private async void Search(string term)
        {
            Logger.Debug(this, "Searching for: '{0}'", term);
            SearchTerm = term;
            // Asks the store for up to 10 matching artists; setting SearchTerm above has already
            // run the suggestion path for the same term.
            var artists = await StoreItemSearchProvider.SearchForArtist(term, 10);
            UpdateArtistImageResults(artists);
        }

        private void UpdateArtistSuggestions(IList<string> suggestions)
        {
            // The suggestion lists are changed only inside UI dispatches.
            Dispatch.ToUiLazy(() =>
            {
                // An identical non-empty list, compared item by item with ordinal equality, is
                // left untouched so no change notifications fire.
                if (suggestions != null && suggestions.Count > 0 && ArtistTextSuggestionsList.Count == suggestions.Count &&
                    !ArtistTextSuggestionsList.Where((s, i) => !string.Equals(suggestions[i], s)).Any())
                {
                    return;
                }

                if (suggestions != null && suggestions.Count > 0)
                {
                    Logger.Debug(this, "UpdateArtistSuggestions on UI: {0}", string.Join(",", suggestions));
                    ArtistTextSuggestionsList.ReplaceWith(suggestions);
                }
                else
                {
                    // Clearing comes first, because its change notification resets
                    // ShowArtistSearchError and would otherwise undo the flag set below.
                    ArtistTextSuggestionsList.Clear();

                    if (!string.IsNullOrEmpty(_latestSearchTerm))
                    {
                    // not able to fetch suggestions
                        ShowArtistSearchError = true;
                    }
                }
            });
        }

        private void UpdateArtistImageResults(IList<SelectableArtist> suggestions)
        {
            Dispatch.ToUiLazy(() =>
            {
                // Unlike the text list, an empty result against an empty list also counts as a
                // match here and returns early.
                if (suggestions != null && ArtistImageSuggestionsList.Count == suggestions.Count &&
                    !ArtistImageSuggestionsList.Where((s, i) => !Equals(suggestions[i], s)).Any())
                {
                    return;
                }

                if (suggestions != null && suggestions.Count > 0)
                {
                    Logger.Debug(this, "UpdateArtistSuggestions on UI: {0}", string.Join(",", suggestions));
                    ArtistImageSuggestionsList.ReplaceWith(suggestions);
                    // Showing image results clears the text suggestions.
                    ArtistTextSuggestionsList.Clear();
                }
                else
                {
                    ArtistImageSuggestionsList.Clear();
                }
            });
        }

        private void ClearArtistSearch()
        {
            // Stops the loop first, so a pending fetch finds its token cancelled and does not
            // refill the lists being cleared.
            KillEngine();
            ArtistTextSuggestionsList.Clear();
            ArtistImageSuggestionsList.Clear();
            ShowArtistSearchError = false;
        }

        private void KillEngine()
        {
            Logger.Debug(this, "Stopping suggestion engine");

            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource = null;
            }
        }

        private void OnArtistSearchSuggestionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ShowArtistSearchError = false;
        }

        public void Handle(FavouritePickerDismissedEvent message)
        {
            // Setting SearchTerm to empty already runs the suggestion path, which ends in
            // ClearArtistSearch for a blank term.
            SearchTerm = string.Empty;
            ClearArtistSearch();
        }
    }
}
