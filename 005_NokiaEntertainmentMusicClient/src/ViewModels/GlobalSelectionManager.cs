/*
 * Combines the selection state of several injected list view models into one app-bar target, and
 * implements the same IAppBarSelectable interface as they do. Each view-model setter adds its
 * value to _collections and subscribes to its SelectionChanged, which is re-raised as this class's
 * own event. Network availability changes are re-raised the same way, through the dispatcher. The
 * Show and Can flags combine the flags of the collections that currently hold a selection. The
 * action methods forward to each collection that qualifies and then clear that collection's
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Tiles;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Entertainment.Music.Client.ViewModels.Store;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;
using Nokia.Entertainment.Music.Client.Models.Radio;


namespace Nokia.Entertainment.Music.Client.ViewModels
{

    internal sealed class GlobalSelectionManager : IGlobalSelectionManager, IAppBarSelectable
    {
        /// <summary>
        /// Filled only through AddCollection, in the order the injector assigns the setters; that
        /// order decides which collection wins when ShowPin, ShowUnPin, PinAsync or UnPinAsync take
        /// the first match.
        /// </summary>
        private readonly List<IAppBarSelectable> _collections;
        private IDeviceNetworkInformation _deviceNetworkInformation;
        /// <summary>
        /// Kept apart from the list so OfflineAsync can ask it for the offline warning using the
        /// total selected across every collection, not only its own items.
        /// </summary>
        private RadioOfflineStationsViewModel _radioOfflineStationsViewModel;

        public GlobalSelectionManager()
        {
            _collections = new List<IAppBarSelectable>();
        }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IStationTileProvider StationTileProvider { private get; set; }

        [Inject]
        public IConcurrencyChecker ConcurrencyChecker { private get; set; }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation
        {
            private get { return _deviceNetworkInformation; }
            // Subscribing here lets listeners re-read ShowRefresh, ShowOffline and ShowPin, which
            // depend on connectivity, when the network comes or goes; a null value throws at the
            // subscription.
            set
            {
                _deviceNetworkInformation = value;
                _deviceNetworkInformation.IsNetworkAvailableChanged += OnIsNetworkAvailableChanged;
            }
        }

        /// <summary>
        /// Write-only: the injector's assignment is the only way a collection is added, and
        /// AddCollection throws ArgumentNullException on null.
        /// </summary>
        [Inject]
        public MyMusicViewModel MyMusicViewModel { set { AddCollection(value); } }

        [Inject]
        public RadioRelatedToCurrentlyPlayingViewModel RadioRelatedToCurrentlyPlayingViewModel { set { AddCollection(value); } }

        [Inject]
        public RadioStationsViewModel RadioStationsViewModel { set { AddCollection(value); } }

        [Inject]
        public RadioRecentMixesViewModel RadioRecentMixesViewModel { set { AddCollection(value); } }

        [Inject]
        public RadioTopStationsViewModel RadioTopStationsViewModel { set { AddCollection(value); } }

        [Inject]
        public MoreFromArtistViewModel MoreFromArtistViewModel { set { AddCollection(value); } }

        [Inject]
        public SearchResultsViewModel SearchResultsViewModel { set { AddCollection(value); } }

        [Inject]
        public RadioOfflineStationsViewModel RadioOfflineStationsViewModel 
        {
            set
            {
                _radioOfflineStationsViewModel = value;
                AddCollection(_radioOfflineStationsViewModel);
            }
        }

        [Inject]
        public CreateRadioViewModel CreateRadioViewModel { set { AddCollection(value); } }

        [Inject]
        public FavouriteArtistsPanelViewModel FavouriteArtistsPanelViewModel { set { AddCollection(value); } }

        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        [Inject]
        public INavigation Navigation { private get; set; }

        public event Action SelectionChanged;

        /// <summary>
        /// False when offline; otherwise true only if some collection has a selection and every
        /// collection with a selection allows refresh. Example: A has 2 selected and allows
        /// refresh, B has 0 selected and does not, so the result is true; give B one selected item
        /// and it becomes false.
        /// </summary>
        public bool ShowRefresh
        {
            get
            {
                if (!DeviceNetworkInformation.IsNetworkAvailable) return false;
                bool anySelected = false;
                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount > 0)
                    {
                        anySelected = true;
                        if (!collection.ShowRefresh)
                        {
                            return false;
                        }
                    }
                }
                return anySelected;
            }
        }

        /// <summary>
        /// Same rule as ShowRefresh: every collection that holds a selection must agree. It does
        /// not depend on the network.
        /// </summary>
        public bool ShowDelete 
        {
            get
            {
                bool anySelected = false;
                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount > 0)
                    {
                        anySelected = true;
                        if (!collection.ShowDelete)
                        {
                            return false;
                        }
                    }
                }
                return anySelected;
            }
        }

        public bool ShowOffline
        {
            get
            {
                if (!DeviceNetworkInformation.IsNetworkAvailable) return false;
                bool anySelected = false;
                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount > 0)
                    {
                        anySelected = true;
                        if (!collection.ShowOffline)
                        {
                            return false;
                        }
                    }
                }
                return anySelected;
            }
        }

        /// <summary>
        /// Offered only when exactly one item is selected across all collections, and unlike
        /// ShowPin it works offline.
        /// </summary>
        public bool ShowUnPin
        {
            get
            {
                if (SelectedCount != 1)
                {
                    return false;
                }
                // With a total of 1, the first collection whose count is 1 holds the single item
                // and decides.
                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount == 1)
                    {
                        return collection.ShowUnPin;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// An "any" rule, not "all": one selected collection that can play is enough, even if other
        /// selected ones cannot.
        /// </summary>
        public bool CanPlaySelected 
        {
            get
            {
                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount > 0 && collection.CanPlaySelected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool CanQueueSelected
        {
            get
            {
                // Queueing is offered only while the player's current playlist provider is a
                // MyMusicQueue; otherwise it is false whatever is selected.
                if (Player.CurrentPlaylistProvider is MyMusicQueue)
                {
                    return _collections.Where(collection => collection.SelectedCount > 0)
                        .Any(collection => collection.CanQueueSelected);
                }
                return false;
            }
        }

        public bool ShowPin
        {
            get
            {
                if (!DeviceNetworkInformation.IsNetworkAvailable) return false;
                if (SelectedCount != 1)
                {
                    return false;
                }

                foreach (var collection in _collections)
                {
                    if (collection.SelectedCount == 1)
                    {
                        return collection.ShowPin;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Nothing happens unless VerifyNonConcurrentSession returns true. Example: 3 stations
        /// selected in one collection and 2 items in another pass 5 to the warning. The
        /// per-collection OfflineAsync calls are not awaited, so deselection and navigation follow
        /// at once.
        /// </summary>
        public async Task OfflineAsync()
        {
            // Materialized so that the total and the collections acted on come from one snapshot,
            // even if the selection changes while the warning is awaited.
            var selectedCollections = _collections.Where(x => x.SelectedCount > 0 && x.ShowOffline).ToList();
            int totalItemsCount = selectedCollections.Sum(x => x.SelectedCount);
            if (ConcurrencyChecker.VerifyNonConcurrentSession())
            {
                // True: the limit would be passed, the warning was shown, nothing is taken offline.
                if (await _radioOfflineStationsViewModel.ShowOfflineWarningMessage(totalItemsCount))
                {
                    return;
                }

                foreach (var selectedCollection in selectedCollections)
                {
                    selectedCollection.OfflineAsync();
                    selectedCollection.DeselectAll();
                }
                // After the offline work has started, the app returns to MainPage in the mode that
                // scrolls to offline content.
                INavigationParameters parameters = NavigationParameters.ForMode(TransitionConstants.ScrollToOffline);
                Navigation.NavigateTo(typeof(MainPage), parameters);
            }
        }

        /// <summary>
        /// Needs a collection with exactly one selected item that allows pinning, as ShowPin
        /// reports; if there is none, selection is null and the next line throws. The returned task
        /// is not the pin's task, so awaiting PinAsync does not wait for the pin.
        /// </summary>
        public Task PinAsync()
        {
            var selection = _collections.FirstOrDefault(x => x.SelectedCount == 1 && x.ShowPin);

            selection.PinAsync();
            selection.DeselectAll();
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Same pattern as PinAsync, using ShowUnPin to pick the collection.
        /// </summary>
        public Task UnPinAsync()
        {
            var selection = _collections.FirstOrDefault(x => x.SelectedCount == 1 && x.ShowUnPin);

            selection.UnPinAsync();
            selection.DeselectAll();
            return TaskUtility.NoOperation();
        }

        public void DeselectAll()
        {
            foreach (var collection in _collections)
            {
                collection.DeselectAll();
            }
        }

        /// <summary>
        /// Unlike ShowDelete, this acts on each selected collection that allows delete even when
        /// another selected collection does not. Each one is deselected right after its delete is
        /// started.
        /// </summary>
        public Task DeleteAsync()
        {
            foreach (var collection in _collections.Where(x => x.SelectedCount > 0 && x.ShowDelete))
            {
                collection.DeleteAsync();
                collection.DeselectAll();
            }
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Acts per collection like DeleteAsync and is not itself gated on the network, although
        /// ShowRefresh is.
        /// </summary>
        public Task RefreshAsync()
        {
            foreach (var collection in _collections.Where(x => x.SelectedCount > 0 && x.ShowRefresh))
            {
                collection.RefreshAsync();
                collection.DeselectAll();
            }
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Unlike delete, refresh, offline and pin, playing keeps the selection.
        /// </summary>
        public Task PlaySelectionAsync()
        {
            foreach (var collection in _collections.Where(x => x.SelectedCount > 0 && x.CanPlaySelected))
            {
                collection.PlaySelectionAsync();
            }
            return TaskUtility.NoOperation();
        }

        public Task QueueSelectionAsync()
        {
            foreach (var collection in _collections.Where(x => x.SelectedCount > 0 && x.CanQueueSelected))
            {
                collection.QueueSelectionAsync();
            }
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Total across all collections; ShowPin and ShowUnPin require this to be exactly 1.
        /// </summary>
        public int SelectedCount
        {
            get { return _collections.Sum(x => x.SelectedCount); }
        }

        /// <summary>
        /// The flag is ignored. Any change re-raises SelectionChanged on the UI thread so bound
        /// app-bar buttons re-read the flags that depend on the network.
        /// </summary>
        private async void OnIsNetworkAvailableChanged(bool isNetworkAvailableChanged)
        {
            await Dispatcher.ToUiLazy(OnSelectionChanged);
        }

        private void AddCollection(IAppBarSelectable selectable)
        {
            if (selectable == null)
            {
                throw new ArgumentNullException("selectable");
            }
            _collections.Add(selectable);
            // Bubbling each collection's event up is what keeps the app bar in step with every
            // list.
            selectable.SelectionChanged += OnSelectionChanged;
        }

        private void OnSelectionChanged()
        {
            // Raised only when someone is subscribed.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
    }
}
