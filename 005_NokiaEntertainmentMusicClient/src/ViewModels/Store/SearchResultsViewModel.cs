/*
 * Backs a store search page: it runs searches through an injected search provider, tracks a visual
 * state name and a results title, and routes taps on results to radio playback, artist views or
 * product pages. SearchAsync is the entry point. It records the term and short-circuits on empty
 * or repeated terms. Otherwise it clears, checks connectivity, awaits the provider and activates a
 * group whose item name matches the term. The provider's ActiveGroup is the shared state that the
 * app-bar visibility flags, the selection count, pinning and offline saving all read. When
 * connectivity returns after a no-internet state, the last term is searched again on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Models.Tiles;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Private.Types;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using Nokia.Entertainment.Music.Client.Models.Radio;

namespace Nokia.Entertainment.Music.Client.ViewModels.Store
{
    internal sealed class SearchResultsViewModel : ViewModelBase, IAppBarSelectable
    {
        /// <summary>
        /// StateName is only ever assigned one of these four values. SearchAsync and
        /// NetworkStatusChangedHook compare against StateNoInternet to decide whether a search has
        /// to be rerun.
        /// </summary>
        private const string StateResultsFound = "ResultsFound";
        private const string StateNoResultsFound = "NoResultsFound";
        private const string StateSearching = "Searching";
        private const string StateNoInternet = "NoInternet";

        private string _resultsTitle;

        private IStoreItemSearchProvider _searchProvider;
        private string _stateName;
        /// <summary>
        /// Stored before any early return, even when empty, so that NetworkStatusChangedHook
        /// replays exactly the last requested term.
        /// </summary>
        private string _lastSearchTerm;

        #region Constructor

        public SearchResultsViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // The page starts in the Searching state before any search has run.
            _stateName = StateSearching;

            GroupSelectedCommand = new DelegateCommand<IStoreItemGroupModel>(OnGroupSelectedCommand);
            ResultSelectedCommand = new DelegateCommand<object>(OnResultSelectedCommand);
        }

        #endregion

        #region Dependency Injected properties

        [Inject]
        public IStoreItemSearchProvider SearchProvider
        {
            get
            {
                return _searchProvider;
            }

            set
            {
                _searchProvider = value;
                // The provider's SelectionChanged is passed on through this view model's own
                // SelectionChanged event by OnSearchProviderSelectionChanged.
                if (value != null)
                {
                    /* Only suitable for DI container supporting injected properties. Will have to reevaluate if we ever
                     * use a container that supports only constructor injection (ex. Autofac) */
                    _searchProvider.SelectionChanged += OnSearchProviderSelectionChanged;
                }
            }
        }

        [Inject]
        public IFirstTimeUse FirstTimeUse { private get; set; }

        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IPlaylistProviderBuilder PlaylistProviderFactory { private get; set; }

        [Inject]
        public IStationTileProvider StationTileProvider { private get; set; }

        [Inject]
        public IOfflineRadioStationProvider OfflineRadioStationProvider { private get; set; }

        [Inject]
        public IEventAggregator EventAggregator { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        #endregion

        #region Public Methods & Attributes

        public event Action SelectionChanged;

        public event Action ClearSelections;

        public ICommand GroupSelectedCommand { get; private set; }

        public ICommand ResultSelectedCommand { get; private set; }

        public string StateName
        {
            get
            {
                return _stateName;
            }

            private set
            {
                SetProperty(ref _stateName, value, "StateName");
            }
        }

        public string ResultsTitle
        {
            get
            {
                return _resultsTitle;
            }

            private set
            {
                SetProperty(ref _resultsTitle, value, "ResultsTitle");
            }
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        public async Task SearchAsync(string searchTerm)
        {
            _lastSearchTerm = searchTerm;
            // An empty term clears results and picks NoResultsFound or NoInternet, so the page
            // never stays in Searching or shows stale results.
            if (string.IsNullOrEmpty(searchTerm))
            {
                Clear();
                StateName = this.InternetAvailable ? StateNoResultsFound : StateNoInternet;
                return;
            }

            // The provider already holds results for this term, so only the group choice is
            // refreshed. This shortcut is skipped in the no-internet state, so a retry from
            // NetworkStatusChangedHook reaches the real search below.
            if (searchTerm == SearchProvider.SearchTerm && StateName != StateNoInternet)
            {
                PickMostAppropriateGroup();
                return;
            }
            Clear();

            if (!this.InternetAvailable)
            {
                StateName = StateNoInternet;
                return;
            }

            // The progress scope is disposed when the using block ends, including when the
            // provider's Search throws.
            using (ApplicationProgress.Begin("SearchAsync"))
            {
                StateName = StateSearching;
                ResultsTitle = string.Format(Translation.SearchResultsTitleFormat, searchTerm);
                await SearchProvider.Search(searchTerm);
                // The state depends only on the provider's total. For example, TotalResults of 0
                // gives NoResultsFound, and 12 gives ResultsFound.
                StateName = SearchProvider.TotalResults > 0 ? StateResultsFound : StateNoResultsFound;

                PickMostAppropriateGroup();
            }
        }

        /// <summary>
        /// Walks groups in the provider's order and activates the first one containing an item
        /// whose Name equals the current term, ignoring case under the current culture. For
        /// example, the term "adele" matches an item named "Adele". If nothing matches, ActiveGroup
        /// is left as it was.
        /// </summary>
        private void PickMostAppropriateGroup()
        {
            string currentSearch = SearchProvider.SearchTerm;

            foreach (IStoreItemGroupModel group in SearchProvider.GroupedResults)
            {
                if (group.Any(x => String.Equals(currentSearch, x.Name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    SearchProvider.ActiveGroup = group;
                    break;
                }
            }
        }

        private void OnSearchProviderSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private void OnGroupSelectedCommand(IStoreItemGroupModel storeItemGroup)
        {
            SearchProvider.ActiveGroup = storeItemGroup;
        }

        private void OnResultSelectedCommand(object searchItem)
        {
            // A null item is logged and ignored instead of being routed.
            if (searchItem == null)
            {
                Logger.Debug(this, "Rampant clicking?");
                return;
            }

            var radioStation = searchItem as ObservableRadioStation;
            SelectableArtist artist = searchItem as SelectableArtist;
            SelectableProduct album = searchItem as SelectableProduct;
            SelectableProduct song = searchItem as SelectableProduct;

            // The order of checks decides the routing. Radio stations start playback, artists with
            // a non-blank name open the artist view, and products publish a product-page event by
            // Id.
            if (radioStation != null)
            {
                HandleRadioStation(radioStation);
            }
            else if (artist != null && !String.IsNullOrWhiteSpace(artist.Name))
            {
                HandleArtist(artist.Name);
            }
            else if (album != null)
            {
                HandleProduct(album.Id);
            }
            else if (song != null)
            {
                HandleProduct(song.Id);
            }
        }

        private async Task HandleRadioStation(ObservableRadioStation radioStation)
        {
            // The station's TypeData is turned into a single mix seed, and the resulting playlist
            // replaces the player's. The first-time-use flag is then cleared, and the app
            // navigates home scrolled to the player.
            IPlaylistProvider playlist = await PlaylistProviderFactory.BuildPlaylistProviderAsync(new SeedCollection(Seed.FromMixId(radioStation.TypeData)), true, RadioPlaySource.RadioSearch, null);
            await this.Player.SetPlaylistAsync(playlist, true);
            if (this.FirstTimeUse.IsFirstTimeUse)
            {
                this.FirstTimeUse.DisableIsFirstTimeUse();
            }
            this.Navigation.NavigateHome(TransitionConstants.ScrollToPlayer);
        }

        private void HandleArtist(string name)
        {
            OnGoToMoreFromArtistCommand(name);
        }

        private void HandleProduct(string id)
        {
            // Opening the product page is left to whatever subscribes to ProductPageOpenedEvent on
            // the aggregator.
            EventAggregator.Publish(new ProductPageOpenedEvent() {ProductId = id});
        }

        /// <summary>
        /// Resets the provider and leaves the page in NoResultsFound with an empty title. Callers
        /// that need another state set it afterwards, as SearchAsync does.
        /// </summary>
        public void Clear()
        {
            SearchProvider.Clear();
            StateName = StateNoResultsFound;
            ResultsTitle = String.Empty;
        }

        /// <summary>
        /// Checks the internet status and reruns the search if it previously failed for lack of a connection
        /// </summary>
        protected override async Task NetworkStatusChangedHook()
        {
            if (this.InternetAvailable)
            {
                if (this.StateName == SearchResultsViewModel.StateNoInternet)
                {
                    // The rerun is marshalled to the UI thread, so the state and title changes
                    // made by SearchAsync happen there.
                    await this.Dispatch.ToUi(async () => await this.SearchAsync(_lastSearchTerm));
                }
            }
            else
            {
                // Losing connectivity switches to NoInternet whatever the current state, which
                // later lets the branch above rerun the search.
                this.StateName = SearchResultsViewModel.StateNoInternet;
            }
        }

        #region Show/Hide Logic

        /// <summary>
        /// ShowDelete, ShowRefresh, CanPlaySelected and CanQueueSelected are fixed at false,
        /// matching the command handlers below that throw NotSupportedException.
        /// </summary>
        public bool ShowDelete
        {
            get
            {
                return false;
            }
        }

        public bool ShowOffline
        {
            get
            {
                // Offline saving is offered only when an active group exists and is marked
                // selectable.
                var group = SearchProvider.ActiveGroup;
                return group != null && group.Selectable;
            }
        }

        public bool ShowRefresh
        {
            get
            {
                return false;
            }
        }

        public bool ShowPin
        {
            get
            {
                // Pin is offered for an unpinned selected station whose offline status is NotAdded
                // or Complete. For example, an unpinned station with status NotAdded gives true.
                // Any other offline status gives false.
                var station = GetCurrentlySelectedStation();
                if (station == null)
                {
                    return false;
                }

                if (StationTileProvider.IsStationPinned(station))
                {
                    return false;
                }

                return station.OfflineStatus == OfflineStationStatus.NotAdded || station.OfflineStatus == OfflineStationStatus.Complete;
            }
        }

        public bool ShowUnPin
        {
            get
            {
                var station = GetCurrentlySelectedStation();
                // Unpin is offered only when the first selected item is a station that the tile
                // provider reports as pinned.
                return station != null && StationTileProvider.IsStationPinned(station);
            }
        }

        public bool CanPlaySelected
        {
            get
            {
                return false;
            }
        }

        public bool CanQueueSelected
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Command handlers

        public Task DeleteAsync()
        {
            throw new NotSupportedException("No Delete");
        }

        /// <summary>
        /// Saves the currently selected radio stations for offline caching, if any are selected
        /// </summary>
        public async Task OfflineAsync()
        {
            IList<Task> tasks = new List<Task>();

            // Only a group whose payload is radio stations qualifies. For any other group, or no
            // group, the task list stays empty and WhenAll completes at once.
            var group = SearchProvider.ActiveGroup as IStoreItemGroupModel<ObservableRadioStation>;
            if (group != null)
            {
                foreach (ObservableRadioStation model in group.Payload.Where(x => x.IsSelected))
                {
                    // Each selected station is added concurrently, and all the adds are awaited
                    // together below.
                    tasks.Add(OfflineRadioStationProvider.AddAsync(model));
                }
            }

            await Task.WhenAll(tasks);
        }

        public Task RefreshAsync()
        {
            throw new NotSupportedException("No refresh");
        }

        public async Task PinAsync()
        {
            // Only the first selected item is pinned, and only if it is a radio station. Otherwise
            // nothing happens.
            ObservableRadioStation radioStation = GetCurrentlySelectedStation();
            if (radioStation != null)
            {
                await StationTileProvider.PinStationAsync(radioStation);
            }
        }

        public async Task UnPinAsync()
        {
            var station = GetCurrentlySelectedStation();
            if (station != null)
            {
                await StationTileProvider.UnpinStationAsync(station);
            }
        }

        public Task PlaySelectionAsync()
        {
            throw new NotSupportedException();
        }

        public Task QueueSelectionAsync()
        {
            throw new NotSupportedException();
        }

        #endregion

        public int SelectedCount
        {
            get
            {
                var group = SearchProvider.ActiveGroup;
                // Reports 0 when no group is active.
                return group != null ? group.SelectedCount : 0;
            }
        }

        public void DeselectAll()
        {
            if (SearchProvider.ActiveGroup != null)
            {
                SearchProvider.ActiveGroup.DeselectAll();
            }

            // ClearSelections is raised even when there is no active group, so listeners can reset
            // their own selection state.
            if (ClearSelections != null) ClearSelections();
        }

        private ObservableRadioStation GetCurrentlySelectedStation()
        {
            var group = SearchProvider.ActiveGroup;
            // Returns null when no group is active, nothing is selected, or the first selected
            // item is not a radio station.
            return group != null ? group.FirstSelected() as ObservableRadioStation : null;
        }

        #endregion
    }
}
