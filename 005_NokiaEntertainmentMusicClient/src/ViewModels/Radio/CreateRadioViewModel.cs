#define LOGGING_ENABLED

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    /// <summary>
    /// Create-mix screen: up to 3 artists, debounced suggestions, and the list of saved mixes with
    /// an add-button placeholder first.
    /// </summary>
    internal sealed class CreateRadioViewModel : RadioViewModelBase
    {
        /// <summary>
        /// Maximum number of artists allowed when creating a mix.
        /// </summary>
        private const int MaxArtists = 3;

        /// <summary>
        /// Object to use for locking the suggestion engine.
        /// </summary>
        private readonly object _suggestionPadlock = new object();

        /// <summary>
        /// Represents a cancellation token used to halt the suggestion engine. It is null until engine is started.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Determines if we can add another artist. This may be false even if there is search text, as exact match must occur.
        /// </summary>
        private bool _canAddArtist;

        /// <summary>
        /// Determines if an artist can be deleted.
        /// </summary>
        private bool _canDeleteArtist;

        /// <summary>
        /// Determines if we can play the mix with the artists in the create mix view.
        /// </summary>
        private bool _canPlayMix;

        /// <summary>
        /// Represents the actual term being searched.
        /// </summary>
        private string _latestSearchTerm;

        /// <summary>
        /// Determines if an error should be shown to the user, usually typing an artist name that lacks an exact match.
        /// </summary>
        private bool _showArtistSearchError;

        /// <summary>
        /// Represents what is being typed in the artist search box.
        /// </summary>
        private string _searchTerm;

        /// <summary>
        /// Determines the state (visible or hidden) of the Create Mix UI.
        /// </summary>
        private string _stateName;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRadioViewModel" /> class.
        /// </summary>
        /// <param name="dispatcher">
        /// The dispatcher to use for UI thread access.
        /// </param>
        /// <param name="userEntitlements">The user's entitlements.</param>
        public CreateRadioViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
            // Set defaults for bindings
            ArtistSearchSuggestionsList = new OptimisedObservableCollection<string>();
            // Any change to the suggestion list, such as new results or a clear, hides the
            // exact-match error.
            ArtistSearchSuggestionsList.CollectionChanged += OnArtistSearchSuggestionsChanged;

            SelectedArtists = new OptimisedObservableCollection<ICreateArtist>();
            Artists = new OptimisedObservableCollection<ICreateArtist>();

            // Setup commands
            GetSuggestionsCommand = new DelegateCommand(OnGetSuggestionsCommand);

            AddArtistCommand = new DelegateCommand<string>(OnAddArtistCommand);

            RemoveArtistsCommand = new DelegateCommand(OnRemoveArtistsCommand);

            PlayCommand = new DelegateCommand(OnPlayCommand);

            // Runs only when the user holds the CreateRadio entitlement. Otherwise
            // UserEntitlmentFailure handles the refusal.
            CreateMixCommand = new EntitlementDelegateCommand(() => OnCreateMixCommand(),
                () => userEntitlements.CreateRadio,
                UserEntitlmentFailure);

            DismissMixCommand = new DelegateCommand(OnDismissCommand);

            ArtistSelected = new DelegateCommand<ICreateArtist>(OnArtistSelected);

            ArtistUnselected = new DelegateCommand<ICreateArtist>(OnArtistUnselected);

            // An empty mix can take artists from the start. The other flags begin false until
            // RefreshEnabledStates runs.
            _canAddArtist = true;
        }

        /// <summary>
        /// Gets or sets the radio data context.
        /// </summary>
        /// <value>The radio data context.</value>
        [Inject]
        public IRadioDataContext RadioDataContext
        {
            private get;
            set;
        }

        /// <summary>
        /// Gets or sets the artist search suggestions.
        /// </summary>
        /// <value>The artist search suggestions.</value>
        [Inject]
        public IArtistSearchSuggestions ArtistSearchSuggestions
        {
            private get;
            set;
        }

        /// <summary>
        /// Gets the selected artists from the create mix Artist UI list view.
        /// </summary>
        public OptimisedObservableCollection<ICreateArtist> SelectedArtists { get; private set; }

        #region Commands

        public ICommand GetSuggestionsCommand { get; private set; }

        public ICommand AddArtistCommand { get; private set; }

        public ICommand RemoveArtistsCommand { get; private set; }

        public ICommand PlayCommand { get; private set; }

        public ICommand CreateMixCommand { get; private set; }

        public ICommand DismissMixCommand { get; private set; }

        public ICommand ArtistSelected { get; private set; }

        public ICommand ArtistUnselected { get; private set; }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether we can play mix with the artists currently in the mix UI.
        /// </summary>
        /// <value><c>true</c> if we can play mix; otherwise, <c>false</c>.</value>
        public bool CanPlayMix
        {
            get
            {
                return _canPlayMix;
            }

            set
            {
                SetProperty(ref _canPlayMix, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether we can add another artist in view.
        /// </summary>
        /// <value><c>true</c> if we can add another artist; otherwise, <c>false</c>.</value>
        public bool CanAddArtist
        {
            get
            {
                return _canAddArtist;
            }

            set
            {
                SetProperty(ref _canAddArtist, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an artist can be deleted.
        /// </summary>
        /// <value><c>true</c> if we can delete artist; otherwise, <c>false</c>.</value>
        public bool CanDeleteArtist
        {
            get
            {
                return _canDeleteArtist;
            }

            set
            {
                SetProperty(ref _canDeleteArtist, value);
            }
        }

        /// <summary>
        /// Gets or sets a value for the current state of the UI (visible or hidden)
        /// </summary>
        /// <remarks>Defined in view model as logic exists here, and not in UI code behind.</remarks>
        /// <value>The state of the control.</value>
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

        /// <summary>
        /// Gets the artist suggestions shown for the current search term.
        /// </summary>
        public OptimisedObservableCollection<string> ArtistSearchSuggestionsList { get; private set; }

        /// <summary>
        /// Gets the Artists currently shown in Create Mix view.
        /// </summary>
        public OptimisedObservableCollection<ICreateArtist> Artists { get; private set; }

        /// <summary>
        /// Gets or sets what is being typed in the artist search box.
        /// </summary>
        public string SearchTerm
        {
            get
            {
                return _searchTerm;
            }

            set
            {
                SetProperty(ref _searchTerm, value);
                // Every change to the text, including the reset to empty in ClearArtistSearch,
                // feeds the suggestion engine.
                OnGetSuggestionsCommand();
            }
        }

        /// <summary>
        /// Gets the radio source.
        /// </summary>
        /// <value>The radio source.</value>
        protected override RadioPlaySource RadioSource
        {
            get
            {
                return RadioPlaySource.CreateRadio;
            }
        }

        /// <summary>
        /// Gets a value indicating whether show delete.
        /// </summary>
        public override bool ShowDelete
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether show offline.
        /// </summary>
        public override bool ShowOffline
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether show refresh option.
        /// </summary>
        public override bool ShowRefresh
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an artist error should be shown to user. Usually typing an artist name that lacks an exact match.
        /// </summary>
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

        /// <summary>
        /// Refreshes enabled states and, when the network is back, reloads artwork and redraws the stations.
        /// </summary>
        /// <returns>The awaitable action to perform.</returns>
        protected override Task NetworkStatusChangedHook()
        {
            RefreshEnabledStates();

            if (Loaded && NetworkInformation.IsNetworkAvailable)
            {
                // Artists and RadioStations are bound collections, so they are touched on the UI
                // thread.
                Dispatch.ToUi(() =>
                {
                    foreach (var artist in Artists)
                    {
                        PopulateArtworkAsync(artist as CreateArtistModel);
                    }

                    // Replacing the list with a copy of itself makes bindings redraw every station
                    // after the network returns.
                    RadioStations.ReplaceWith(RadioStations.ToList());
                });
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Deletes the selected radio stations, stopping playback first if the current playlist was created from one of them.
        /// </summary>
        /// <returns>The awaitable action to perform.</returns>
        public override async Task DeleteAsync()
        {
            var deletions = new List<Task>();
            // Copied to a list because stations are removed from RadioStations inside the loop.
            var selectedStations = RadioStations.Where(x => x.IsSelected).ToList();

            IPlaylistProvider currentProvider = Player.CurrentPlaylistProvider;
            string matchingSeeds = null;

            if (currentProvider != null && currentProvider.IsStreamingPlaylist)
            {
                SeedCollection currentSeeds = currentProvider.Seeds;
                var seeds = currentSeeds
                    .Where(x => x.Type == SeedType.ArtistName)
                    .Select(x => x.Data)
                    .ToList();

                if (seeds.Count > 0)
                {
                    // Left null when there are no artist seeds, so no station can match.
                    matchingSeeds = SerialisationUtility.SerialiseArtists(seeds);
                }
            }

            foreach (var station in selectedStations)
            {
                station.IsSelected = false;
                var radioStation = station.RadioStation;

                // Stations are matched against the playing playlist by comparing the serialised
                // artist seeds with the station's TypeData, ignoring case. Playback is stopped
                // before that station's deletion starts.
                if (!string.IsNullOrEmpty(matchingSeeds) && string.Equals(matchingSeeds, radioStation.TypeData, StringComparison.OrdinalIgnoreCase))
                {
                    await Player.SetPlaylistAsync(null, false);
                }

                deletions.Add(RadioDataContext.DeleteRadioStation(radioStation));
                RadioStations.Remove(station);
            }

            // Deletions run concurrently. Stations are removed from the UI before the store
            // confirms, and a failed delete surfaces only here.
            await Task.WhenAll(deletions);
        }

        /// <summary>
        /// Loads the artist mixes.
        /// </summary>
        /// <returns><c>true</c> once loaded.</returns>
        protected override async Task<bool> LoadDataHook()
        {
            await LoadArtistMixes();
            return true;
        }

        /// <summary>
        /// Reloads the artist mixes when the playlist changes.
        /// </summary>
        protected override async void OnPlaylistChanged()
        {
            // Before the first load, LoadDataHook does the loading, so changes before then are
            // ignored.
            if (Loaded)
            {
                await LoadArtistMixes();
            }
        }

        /// <summary>
        /// Refreshes can play mix, artist delete enabled and ability to create mix/artist for current state of <see cref="SelectedArtists"/>, which is populated by view or unselect.
        /// </summary>
        private void RefreshEnabledStates()
        {
            // A mix can be played only when no artist is selected, at least one artist is present,
            // and the network is up. Selection mode disables play and add, and enables delete.
            CanPlayMix = SelectedArtists.Count == 0 && Artists.Count > 0 && NetworkInformation.IsNetworkAvailable;
            // Adding is allowed until MaxArtists (3) artists are present, and only when none are
            // selected.
            CanAddArtist = SelectedArtists.Count == 0 && Artists.Count < MaxArtists;
            CanDeleteArtist = SelectedArtists.Count > 0;
        }

        /// <summary>
        /// Executes when user selects a UI mix avatar corresponding to the provided artist.
        /// </summary>
        /// <param name="artist">The artist.</param>
        private void OnArtistUnselected(ICreateArtist artist)
        {
            SelectedArtists.Remove(artist);
            var selectable = artist as ISelectable;
            if (selectable != null)
            {
                selectable.IsSelected = false;
            }

            RefreshEnabledStates();
        }

        /// <summary>
        /// Executes when user taps an UI avatar corresponding to the provided artist to indicate which artists they want to play.
        /// </summary>
        /// <param name="artist">The artist they would like to play.</param>
        private void OnArtistSelected(ICreateArtist artist)
        {
            SelectedArtists.Add(artist);
            var selectable = artist as ISelectable;
            if (selectable != null)
            {
                selectable.IsSelected = true;
            }

            RefreshEnabledStates();
        }

        /// <summary>
        /// Executes when the user doesn't want to create a mix and dismisses the UI.
        /// </summary>
        private void OnDismissCommand()
        {
            StateName = "HiddenCreateState";

            Artists.Clear();
            ClearArtistSearch();
            RefreshEnabledStates();
        }

        /// <summary>
        /// Executes when the user wants to create a mix.
        /// </summary>
        private void OnCreateMixCommand()
        {
            StateName = "VisibleCreateState";
        }

        /// <summary>
        /// Executes when the artist list changed (user selected one or selected a suggestion) based on what was typed in search box.
        /// </summary>
        private void OnGetSuggestionsCommand()
        {
            // Setup new search
            ShowArtistSearchError = false;

            lock (_suggestionPadlock)
            {
                Logger.Debug(this, "Adding to suggestion engine: '{0}'", SearchTerm);
                // Trimmed, so "abc" and "abc " count as the same term for the debounce comparison
                // in Engine. SearchTerm must be non-null here, or Trim throws.
                _latestSearchTerm = SearchTerm.Trim();

                // Start engine if it is not already running. We only ever need one running engine.
                if (_cancellationTokenSource == null)
                {
                    Logger.Debug(this, "Invoking suggestion engine");

                    _cancellationTokenSource = new CancellationTokenSource();

                    Task.Factory.StartNew(Engine, _cancellationTokenSource.Token);
                }

                // Put back signal for the engine so it doesn't time out.
                Monitor.Pulse(_suggestionPadlock);
            }            
        }

        /// <summary>
        /// Processes artist suggestion search requests within a throttled manner.
        /// </summary>
        private async void Engine()
        {
            Logger.Debug(this, "Starting suggestion engine");

            // The source is copied to a local once because KillEngine can null or replace the
            // field from the UI thread at any moment. A null or cancelled source stops the loop.
            var localToken = _cancellationTokenSource;

            while (true)
            {
                if (localToken != null && !localToken.Token.IsCancellationRequested)
                {
                    string term = _latestSearchTerm;

                    Logger.Debug(this, "Suggestion engine received: '{0}'", term);
                    Logger.Debug(this, "Sleeping suggestion engine, in case more input arrives...");

                    // Mask top requests in case more are entered within 0.5s
                    await Task.Delay(500);

                    // Debounce check. If the term changed during the 500 ms sleep, the request is
                    // dropped and the loop sleeps again on the newer term. Only a term that has
                    // stayed the same for 0.5 s reaches the suggestion service.
                    if (!String.Equals(term, _latestSearchTerm, StringComparison.Ordinal))
                    {
                        Logger.Debug(this, "Looping suggestion engine, as '{0}' replaced by '{1}'", term, _latestSearchTerm);
                        continue;
                    }

                    var suggestions = await ArtistSearchSuggestions.GetSuggestions(term);

                    if (suggestions != null && suggestions.Count > 0)
                    {
                        var names = Artists.Select(a => a.Name).ToList();

                        // Names already in the mix are removed from the suggestions, ignoring
                        // case. The rest are cut to at most 4 and title-cased. With 6 suggestions,
                        // 1 of which is already added, the first 4 of the remaining 5 are kept.
                        suggestions = suggestions.Select(suggestion => new { suggestion, match = names.Any(name => OrdinalIgnoreCase(name, suggestion)) })
                            .Where(a => !a.match)
                            .Select(a => a.suggestion)
                            .Take(4).Select(x => x.ToTitleCase()).ToList();
                    }

                    // Also called when suggestions are null or empty, so the UI list is cleared
                    // for terms with no results.
                    DispatchUpdate(suggestions);

                    lock (_suggestionPadlock)
                    {
                        // Input that arrived while suggestions were fetched is served without waiting.
                        if (!String.Equals(term, _latestSearchTerm, StringComparison.Ordinal))
                        {
                            continue;
                        }

                        Logger.Debug(this, "Waiting suggestion engine for new input");

                        // Monitor.Wait releases the padlock while waiting, so
                        // OnGetSuggestionsCommand can take it and Pulse. A false return means no
                        // input arrived within 10 seconds. The engine then stops itself, and the
                        // next keystroke starts a new one.
                        if (!Monitor.Wait(_suggestionPadlock, 10000))
                        {
                            // Timeout determined - kill engine forever.
                            KillEngine();

                            break;
                        }                        
                    }
                }
                else
                {
                    if (_cancellationTokenSource == localToken)
                    {
                        KillEngine();
                    }

                    break;
                }
            }            
        }

        /// <summary>
        /// Dispatches to UI thread, if required, for a suggestion update.
        /// </summary>
        /// <param name="suggestions">
        /// The suggestions.
        /// </param>
        private void DispatchUpdate(IList<string> suggestions)
        {
            // The dispatch may run after a later engine pass, so it can be out of step. If the
            // list already matches element for element, it is left alone, which avoids a needless
            // reset and CollectionChanged.
            Dispatch.ToUiLazy(() =>
            {
                // Dispatch to UI thread becomes delayed, suggestions would now be out-of-step if engine has updated before the lazy UI dispatch sees it 
                if (suggestions != null && 
                    ArtistSearchSuggestionsList.Count == suggestions.Count &&
                    !ArtistSearchSuggestionsList
                        .Where((s, i) => !String.Equals(suggestions[i], s))
                        .Any())
                {
                    return;
                }

                if (suggestions != null && suggestions.Count > 0)
                {
                    Logger.Debug(this, "DispatchUpdate on UI: {0}", string.Join(",", suggestions));
                    ArtistSearchSuggestionsList.ReplaceWith(suggestions);
                }
                else
                {
                    ArtistSearchSuggestionsList.Clear();
                }
            });
        }

        /// <summary>
        /// Compares two strings ordinally, ignoring case.
        /// </summary>
        /// <param name="a">String a.</param>
        /// <param name="b">String b.</param>
        /// <returns>True if a equals b, ignoring case.</returns>
        private static bool OrdinalIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Executes when the artist has made their choices on who they want to hear a mix based the artists selected in the Create Mix view.
        /// </summary>
        private void OnPlayCommand()
        {
            if (!Loaded || Artists.Count == 0)
            {
                return;
            }

            using (ApplicationProgress.Begin("OnPlayCommand"))
            {
                StateName = "HiddenCreateState";
                // The artists are copied before Artists is cleared on the next lines, so the
                // player keeps its own list.
                var seeds = Artists.ToList();
                RadioPlayer.PlayCreateRadioStation(seeds, RadioPlaySource.CreateRadio);
                Artists.Clear();
                FirstTimeUse.DisableIsFirstTimeUse();
                RefreshEnabledStates();
                ClearArtistSearch();
            }
        }

        /// <summary>
        /// Executes when the user removes the artists in <see cref="SelectedArtists"/> from the Create Mix view.
        /// </summary>
        private void OnRemoveArtistsCommand()
        {
            var selectedArtists = SelectedArtists.ToList();

            foreach (var createRadioArtist in selectedArtists)
            {
                if (Artists.Count == 1)
                {
                    // Clearing the last item in one step instead of removing it prevents UI
                    // flicker. This relies on that artist being the last one selected.
                    Artists.Clear(); // Prevents flicker of UI.
                }
                else
                {
                    Artists.Remove(createRadioArtist);
                }
            }

            SelectedArtists.Clear();
            RefreshEnabledStates();
        }

        /// <summary>
        /// Executes when the artist wants to choose chosen an additional artist.
        /// </summary>
        /// <param name="artistName">Name of the artist to add.</param>
        private void OnAddArtistCommand(string artistName)
        {
            // Silently ignored once 3 artists are present, even if a caller bypasses CanAddArtist.
            if (Artists.Count < MaxArtists)
            {
                ClearArtistSearch();

                var artist = new CreateArtistModel(Dispatch, artistName);
                // Inserted at the front, so the newest artist is shown first.
                Artists.Insert(0, artist);

                RefreshEnabledStates();

                // Start show image async, as it's a slow operation
                PopulateArtworkAsync(artist);
            }
        }

        /// <summary>
        /// Executes when the artist doesn't want to see artist suggestions anymore, usually when they click elsewhere on the screen.
        /// </summary>
        private void ClearArtistSearch()
        {
            // The engine is cancelled before SearchTerm is reset. The setter then starts a fresh
            // engine for the empty term.
            KillEngine();
            SearchTerm = string.Empty;

            ArtistSearchSuggestionsList.Clear();
        }

        /// <summary>
        /// Kills the engine gracefully - actually signals it to use its cancellation code.
        /// </summary>
        private void KillEngine()
        {
            Logger.Debug(this, "Stopping suggestion engine");

            if (_cancellationTokenSource != null)
            {
                // Cancellation is the only way to stop a running engine early. It notices on its
                // next loop pass, not at once.
                _cancellationTokenSource.Cancel();
                // Nulled so the next OnGetSuggestionsCommand starts a new engine.
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Populates the artwork for the specified artist.
        /// </summary>
        /// <param name="artistModel">The artist model.</param>
        /// <returns>The awaitable action to perform.</returns>
        private async Task PopulateArtworkAsync(CreateArtistModel artistModel)
        {
            // Skipped when artwork already exists, so network-restore reloads only fetch missing
            // images.
            if (artistModel != null && artistModel.Artwork == null)
            {
                artistModel.Artwork = await ArtistImageProvider.GetArtistImageUrl(artistModel.Name);
            }
        }

        /// <summary>
        /// Loads all <see cref="RadioStation"/> from appropriate data store and converts to <see cref="ObservableRadioStation"/>
        /// </summary>
        /// <returns>The awaitable action to perform.</returns>
        private async Task LoadArtistMixes()
        {
            var radioStations = await RadioDataContext.ReadCreateRadioStations();

            if (radioStations == null)
            {
                RadioStations.Clear();
                // With no stored stations, only the add-button placeholder is shown.
                RadioStations.Insert(0, new CreateRadioAddButtonPlaceholder(Dispatch));
                return;
            }

            var updates = radioStations.Select(x => new ObservableRadioStation(Dispatch, x)).ToList();
            // An empty list means a first load. The add-button placeholder always sits at index 0.
            if (RadioStations.Count == 0)
            {
                // Loading from scratch
                RadioStations.ReplaceWith(updates);
                RadioStations.Insert(0, new CreateRadioAddButtonPlaceholder(Dispatch));
                return;
            }

            // Incremental update

            var currentMixes = new HashSet<int>(RadioStations.Select(x => x.RadioStation.Id));

            var newMixes = updates.Where(x => !currentMixes.Contains(x.RadioStation.Id));
            foreach (var newMix in newMixes)
            {
                // Inserting all at position "1" gives them ascending order in UI (by virtue of being the most recently created, they are descending in database)
                RadioStations.Insert(1, newMix);
            }
        }

        /// <summary>
        /// Executes when artist clears the artist search suggestions.
        /// </summary>
        /// <param name="sender">Artist search suggestions</param>
        /// <param name="e">Change arguments.</param>
        private void OnArtistSearchSuggestionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // No suggestions, therefore valid clear
            ShowArtistSearchError = false;
        }

        /// <summary>
        /// Simulates user tapping a suggestion with text the same as the search query.
        /// </summary>
        /// <remarks>
        /// Options for this method are:
        ///     - Treat as exact match and dispatch tap (current)
        ///     - Show error restricting match
        ///     - Search for exact matches in suggestion engine (suggests query is not terminated and suggestion is in response)
        ///     - Consider searching for better suggestions as we improve our search (don't trap artists who are trying hare)
        /// </remarks>
        public void AddExactMatch()
        {
            // Culture-insensitive containment check, ignoring case. The typed text is added only
            // when it equals an existing suggestion. Otherwise an error is shown.
            if (ArtistSearchSuggestionsList.Contains(SearchTerm, StringComparer.CurrentCultureIgnoreCase))
            {
                OnAddArtistCommand(SearchTerm.ToTitleCase());
            }
            else
            {
                ShowArtistSearchError = true;
            }
        }

        /// <summary>
        /// The create radio add button placeholder.
        /// </summary>
        internal sealed class CreateRadioAddButtonPlaceholder : ObservableRadioStation
        {
            /// <summary>
            /// A blank station occupies index 0 of RadioStations so the add button renders
            /// alongside real mixes. Its Id is that of an empty RadioStation.
            /// </summary>
            public CreateRadioAddButtonPlaceholder(IDispatcher dispatcher)
                : base(dispatcher, new RadioStation())
            {
            }
        }
    }
}
