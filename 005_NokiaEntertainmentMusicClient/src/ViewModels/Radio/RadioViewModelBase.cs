/*
 * Keeps a list of radio stations for display, plays a station when one is chosen, and answers app
 * bar queries about which stations are selected, pinned or available offline. LoadData lets only
 * one load run at a time, subscribes to collection changes once, and leaves the actual fetching to
 * LoadDataHook, which subclasses override. Each collection change moves the SelectedChanged
 * handlers from the old set of stations to the current one, so SelectionChanged follows whatever
 * the list holds. The injected player and offline provider send their events to empty virtual
 * hooks that subclasses can override. Regaining the network queues another LoadData on the UI
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Radio;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Entertainment.Music.Client.Models.Tiles;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    internal abstract class RadioViewModelBase : ViewModelBase, IAppBarSelectable
    {
        /// <summary>
        /// Stations that currently carry an OnSelectedChanged handler, kept so those handlers can
        /// be removed when the collection changes.
        /// </summary>
        private readonly List<ObservableRadioStation> _observations;
        private readonly OptimisedObservableCollection<ObservableRadioStation> _radioStations;
        /// <summary>
        /// Initial count 1, so only one LoadData body runs at a time and any other caller waits
        /// until it is released.
        /// </summary>
        private readonly SemaphoreSlim _loadSemaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Set on the first LoadData so that CollectionChanged is subscribed at most once, however
        /// often loading is retried.
        /// </summary>
        private bool _collectionChangedSubscribed;
        private IOfflineRadioStationProvider _offlineRadioStationProvider;
        private IPlayer _player;

        #region Events

        /// <summary>
        /// Raised when a watched station's selection changes, or after a collection change if any
        /// previously watched station was selected.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// Raised by DeselectAll after every station has been cleared.
        /// </summary>
        public event VoidDelegate ClearSelections;

        #endregion

        #region Overrides

        /// <summary>
        /// Empty defaults, called through the events wired in the Player and
        /// OfflineRadioStationProvider setters.
        /// </summary>
        protected virtual void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem) { }

        protected virtual void OnPlaylistChanged() { }

        protected virtual void OnOfflineStationRemoved() { }

        protected virtual void OnOfflineStationAdded() { }

        #endregion

        #region Constructors

        protected RadioViewModelBase(IDispatcher dispatcher, IUserEntitlements userEntitlements): base(dispatcher)
        {
            UserEntitlements = userEntitlements;
            _observations = new List<ObservableRadioStation>();
            _radioStations = new OptimisedObservableCollection<ObservableRadioStation>();
            // The command only runs OnStationSelectedCommand when the GarvaTo entitlement holds.
            // Otherwise UserEntitlmentFailure is used.
            StationSelectedCommand = new EntitlementCommand<ObservableRadioStation>(OnStationSelectedCommand, () => userEntitlements.GarvaTo, UserEntitlmentFailure);
        }

        #endregion

        #region Hooks

        /// <summary>
        /// A null station does nothing, and playback starts only when the concurrency check returns
        /// true. The station is played with this view model's RadioSource.
        /// </summary>
        private async void OnStationSelectedCommand(ObservableRadioStation station)
        {
            if (station != null)
            {
                Logger.Debug(this, "OnStationSelectedCommand:Waiting to play station:" + station.Id);
                
                if (ConcurrencyChecker.VerifyNonConcurrentSession())
                {
                    await RadioPlayer.PlayRadioStation(station.RadioStation, RadioSource);
                }
            }
        }

        /// <summary>
        /// Loading is queued on the UI dispatcher and a finished task is returned, so the caller
        /// does not wait for the load. LoadData does work only while Loaded is false.
        /// </summary>
        protected override Task NetworkStatusChangedHook()
        {
            if (InternetAvailable)
            {
                Dispatch.ToUiLazy(async () =>
                    {
                        await LoadData(); // State has changed we need to reload data regardless
                    });
            }

            return TaskUtility.NoOperation();
        }

        #endregion

        #region Injected Properties

        [Inject]
        public IConcurrencyChecker ConcurrencyChecker { private get; set; }

        [Inject]
        public IPlaylistProviderBuilder PlaylistProviderFactory { protected get; set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { get; set; }

        [Inject]
        public IArtistImageProvider ArtistImageProvider { protected get; set; }

        [Inject]
        public IStationTileProvider StationTileProvider { protected get; set; }

        /// <summary>
        /// Not injected: the constructor sets it from its own argument.
        /// </summary>
        public IUserEntitlements UserEntitlements { protected get; set; }

        [Inject]
        public IOfflineRadioStationProvider OfflineRadioStationProvider
        {
            protected get
            {
                return _offlineRadioStationProvider;
            }
            // Assigning a provider attaches its offline added and removed events to the virtual
            // hooks above.
            set
            {
                _offlineRadioStationProvider = value;
                _offlineRadioStationProvider.OfflineStationAdded += OnOfflineStationAdded;
                _offlineRadioStationProvider.OfflineStationRemoved += OnOfflineStationRemoved;
            }
        }

        [Inject]
        public IPlayer Player
        {
            get
            {
                return _player;
            }
            // Can be set only once. Null throws ArgumentNullException and a second assignment
            // throws InvalidOperationException. The first assignment subscribes the playlist
            // hooks.
            set
            {
                if (value==null)
                {
                    throw new ArgumentNullException("value");
                }
                if (_player!=null)
                {
                    throw new InvalidOperationException("Player should be assigned once by injection");
                }
                _player = value;
                Player.PlaylistItemChanged += OnPlaylistItemChanged;
                Player.PlaylistChanged += OnPlaylistChanged;
            }
        }

        [Inject]
        public IRadioPlayer RadioPlayer { get; set; }

        #endregion
        #region Properties & Fields

        public ICommand StationSelectedCommand { get; private set; }

        /// <summary>
        /// Given by each subclass and passed to RadioPlayer when a station is played.
        /// </summary>
        protected abstract RadioPlaySource RadioSource { get; }

        public abstract bool ShowDelete { get; }

        public abstract bool ShowOffline { get; }

        public abstract bool ShowRefresh { get; }

        /// <summary>
        /// Becomes true only when LoadDataHook returns true. After a false result, a later LoadData
        /// tries again.
        /// </summary>
        protected bool Loaded { get; private set; }

        public virtual OptimisedObservableCollection<ObservableRadioStation> RadioStations
        {
            get { return _radioStations; }
        }

        #endregion

        #region Load Data Methods

        public async Task LoadData()
        {
            await _loadSemaphore.WaitAsync();

            try
            {
                if (Loaded == false)
                {
                    if (_collectionChangedSubscribed == false)
                    {
                        _collectionChangedSubscribed = true;
                        RadioStations.CollectionChanged += OnCollectionChanged;
                        // Stations added before the subscription get no event of their own, so a
                        // made-up Reset runs OnCollectionChanged to attach their selection
                        // handlers.
                        if (RadioStations.Count > 0)
                        {
                            OnCollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                        }
                    }
                    // The hook is awaited while the semaphore is held, so a second LoadData
                    // started meanwhile sees the final Loaded value.
                    Loaded = await LoadDataHook();
                }
            }
            finally
            {
                // Released in finally, so a hook that throws does not leave every later LoadData
                // waiting.
                _loadSemaphore.Release();
            }
        }

        /// <summary>
        /// The default reports success at once, so the base class counts as loaded after the first
        /// call.
        /// </summary>
        protected virtual async Task<bool> LoadDataHook()
        {
            return await Task.FromResult(true);
        }
        #endregion
        #region App Bar - IAppBarSelectable

        /// <summary>
        /// Playing and queueing are not offered, which matches CanPlaySelected and CanQueueSelected
        /// always returning false.
        /// </summary>
        public Task PlaySelectionAsync()
        {
            throw new NotSupportedException();
        }

        public Task QueueSelectionAsync()
        {
            throw new NotSupportedException();
        }

        public int SelectedCount
        {
            // Scans the whole collection on every read.
            get { return RadioStations.Count(x => x.IsSelected); }
        }

        public bool ShowPin
        {
            get
            {
                // Looks only at the first selected station. For example, an unpinned selected
                // station whose status is Complete gives true, while a pinned one or no selection
                // gives false.
                var station = RadioStations.FirstOrDefault(x => x.IsSelected);

                if (station == null)
                {
                    return false;
                }

                if (StationTileProvider.IsStationPinned(station))
                {
                    return false;
                }

                return (station.OfflineStatus == OfflineStationStatus.NotAddedToLibrary || station.OfflineStatus == OfflineStationStatus.Complete);
            }
        }

        public bool ShowUnPin
        {
            get
            {
                var station = RadioStations.FirstOrDefault(x => x.IsSelected);

                // True only when the first selected station is already pinned.
                return station != null
                       && StationTileProvider.IsStationPinned(station);
            }
        }

        public bool CanPlaySelected
        {
            get { return false; }
        }

        public bool CanQueueSelected
        {
            get { return false; }
        }

        public virtual Task DeleteAsync()
        {
            throw new NotSupportedException("DeleteAsync");
        }

        public virtual async Task OfflineAsync()
        {
            var tasks = new List<Task>();

            // ToList takes a copy of the selection first, so the loop runs over a fixed list. The
            // adds are started together and then awaited as a group. With nothing selected,
            // WhenAll finishes at once.
            foreach (var radioStation in RadioStations.Where(x => x.IsSelected).ToList())
            {
                tasks.Add(OfflineRadioStationProvider.AddAsync(radioStation));
            }

            await Task.WhenAll(tasks);
        }

        public virtual Task RefreshAsync()
        {
            throw new NotSupportedException("RefreshAsync");
        }

        public virtual async Task UnPinAsync()
        {
            // SingleOrDefault throws InvalidOperationException when more than one station is
            // selected. With none selected, nothing is unpinned.
            var selection = RadioStations.SingleOrDefault(x => x.IsSelected);
            if (selection != null)
            {
                await StationTileProvider.UnpinStationAsync(selection);
            }
        }

        public virtual async Task PinAsync()
        {
            // Same rule as UnPinAsync: zero selected does nothing and several selected throws.
            var selection = RadioStations.SingleOrDefault(x => x.IsSelected);
            if (selection != null)
            {
                await StationTileProvider.PinStationAsync(selection);
            }
        }

        public void DeselectAll()
        {
            foreach (var radioStation in RadioStations)
            {
                // Each change can raise that station's SelectedChanged, and through it
                // SelectionChanged.
                radioStation.IsSelected = false;
            }

            if (ClearSelections != null)
            {
                ClearSelections();
            }
        }

        #endregion

        #region Collection Changed

        /// <summary>
        /// Ignores the kind of change in e and rebuilds every time. First it unhooks every station
        /// it was watching and notes whether any was selected. Then it watches the current
        /// collection again. Removing a selected station therefore raises SelectionChanged once, so
        /// the app bar can update its count.
        /// </summary>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            bool wasSelected = false;

            foreach (var observableRadioStation in _observations)
            {
                observableRadioStation.SelectedChanged -= OnSelectedChanged;

                if (observableRadioStation.IsSelected)
                {
                    wasSelected = true;
                }
            }

            _observations.Clear();

            foreach (var observableRadioStation in RadioStations)
            {
                _observations.Add(observableRadioStation);

                observableRadioStation.SelectedChanged += OnSelectedChanged;
            }

            if(wasSelected)
            {
                OnSelectedChanged();
            }
        }

        private void OnSelectedChanged()
        {
            // Only invoked when there is at least one subscriber.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        #endregion
    }
}
