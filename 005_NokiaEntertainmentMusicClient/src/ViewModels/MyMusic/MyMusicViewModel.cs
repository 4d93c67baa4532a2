/*
 * View model for the local music library page. It holds the chosen grouping mode, saved through
 * the settings service, and a selection that is either albums (of three grouping kinds) or
 * individual songs. It turns that selection into a song list for the queue and player, then
 * navigates home to the player. It also exposes commands for playing a song or album, opening
 * album details and a confirmed full library refresh. Handlers use the injected properties, so
 * injection must happen before any command, selection or load call, and LoadData fills
 * GroupingModes and sets SelectedGroupingMode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities.Collections;
using Windows.UI.Xaml.Media;
using Nokia.Entertainment.Music.Client.Models.Radio;

namespace Nokia.Entertainment.Music.Client.ViewModels.MyMusic
{
    internal sealed class MyMusicViewModel : ViewModelBase, IAppBarSelectable
    {
        #region Private members

        /// <summary>
        /// Settings key under which the SelectedGroupingMode index is written on every set and read
        /// back by LoadFilter.
        /// </summary>
        private const string SelectedGroupingModeKey = "SelectedGroupingModeKey";

        /// <summary>
        /// The three album lists and the song list are kept mutually exclusive: adding or removing
        /// an album clears the songs, and adding or removing a song clears all album lists. Albums
        /// of different grouping kinds can be selected together.
        /// </summary>
        private readonly ObservableCollection<MyMusicAlbumByName> _selectedAlbumsByName;
        private readonly ObservableCollection<MyMusicAlbumByGenre> _selectedAlbumsByGenre;
        private readonly ObservableCollection<MyMusicAlbumByArtist> _selectedAlbumsByArtist;
        private readonly ObservableCollection<IMyMusicSong> _selectedSongs; 

        private MyMusicAlbumBase _activeAlbum;
        /// <summary>
        /// Set before the first await in LoadData, so later calls return at once.
        /// </summary>
        private bool _loadCalled;
        /// <summary>
        /// Index into GroupingModes; -1 until LoadFilter chooses a mode.
        /// </summary>
        private int _selectedGroupingMode;
        private bool _showActiveAlbum;

        #endregion

        #region Events

        /// <summary>
        /// Raised by FireSelectionChanged after selection edits; DeselectAll raises it only when
        /// something was actually selected.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// Raised on every DeselectAll, even when nothing was selected, so views can clear their
        /// own selection state.
        /// </summary>
        public event Action ClearSelections;

        /// <summary>
        /// Raised through the UI dispatcher after an album becomes the active album.
        /// </summary>
        public event Action ShowAlbumDetails;

        /// <summary>
        /// Raised at the start of PlaySelectionAsync, before the selected albums' songs are loaded.
        /// </summary>
        public event Action PlaySelectionInProgress;

        #endregion

        #region ctors

        /// <summary>
        /// Commands are created here, but their handlers reach injected services, so they must not
        /// run before injection.
        /// </summary>
        public MyMusicViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            GroupingModes = new OptimisedObservableCollection<string>();
            _selectedGroupingMode = -1;

            _selectedAlbumsByName = new ObservableCollection<MyMusicAlbumByName>();
            _selectedAlbumsByGenre = new ObservableCollection<MyMusicAlbumByGenre>();
            _selectedAlbumsByArtist = new ObservableCollection<MyMusicAlbumByArtist>();
            _selectedSongs = new ObservableCollection<IMyMusicSong>();

            ShowAsActiveAlbumCommand = new DelegateCommand<MyMusicAlbumBase>(OnShowAsActiveAlbumCommand);
            GoToMoreFromArtistCommand = new DelegateCommand<string>(OnGoToMoreFromArtistCommand);
            PlaySongFromAlbumViewCommand = new DelegateCommand<IMyMusicSong>(OnPlaySongFromAlbumViewCommand);
            PlayAlbumCommand = new DelegateCommand<MyMusicAlbumBase>(OnPlayAlbumCommand);
            PlaySongCommand = new DelegateCommand<MyMusicSongMinimal>(OnPlaySongCommand);
            ForceRefreshCommand = new DelegateCommand(OnForceRefreshCommand);
        }

        #endregion

        #region Observable Properties

        public OptimisedObservableCollection<string> GroupingModes { get; private set; }

        #endregion

        #region Injected Properties

        [Inject]
        public IMyMusicPopulationStatus MyMusicPopulationStatus { get; set; }

        [Inject]
        public IMyMusicLibraryView MyMusicLibraryView { get; set; }

        [Inject]
        public IMyMusicLibraryPopulation MyMusicLibraryPopulation { private get; set; }

        [Inject]
        public IMyMusicQueue MyMusicQueue { private get; set; }

        [Inject]
        public IPlayer Player { get; set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { get; set; }

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IVisibilityModel VisibilityModel { private get; set; }

        [Inject]
        public IGlobalSelectionManager GlobalSelectionManager { private get; set; }

        #endregion

        #region Commands

        public ICommand PlaySongFromAlbumViewCommand { get; private set; }

        public ICommand PlayAlbumCommand { get; private set; }

        public ICommand ShowAsActiveAlbumCommand { get; private set; }

        public ICommand GoToMoreFromArtistCommand { get; private set; }

        public ICommand PlaySongCommand { get; private set; }

        public ICommand ForceRefreshCommand { get; private set; }

        #endregion

        #region Public properties

        public MyMusicAlbumBase ActiveAlbum
        {
            get
            {
                return _activeAlbum;
            }

            private set
            {
                // The library view is asked to activate the album only when the value really
                // changes and is not null. Reassigning the same album does not trigger it again.
                if (SetProperty(ref _activeAlbum, value) && value != null)
                {
                    MyMusicLibraryView.ActivateAlbum(value);
                }
            }
        }

        public bool ShowActiveAlbum
        {
            get
            {
                return _showActiveAlbum;
            }

            set
            {
                // DeselectAll runs on every assignment, including one that leaves the value
                // unchanged.
                SetProperty(ref _showActiveAlbum, value);
                DeselectAll();
            }
        }

        public int SelectedGroupingMode
        {
            get
            {
                return _selectedGroupingMode;
            }

            set
            {
                // The index is saved even when unchanged, so LoadFilter's own assignment also
                // writes it back.
                SetProperty(ref _selectedGroupingMode, value);
                SettingsService.Save(SelectedGroupingModeKey, _selectedGroupingMode);
            }
        }

        /// <summary>
        /// Gets the number of selected albums (not iterating through the songs in the album)
        /// </summary>
        private int SelectedAlbumsCount
        {
            get
            {
                // Each album counts as one, however many songs it has. For example, two albums by
                // name plus one artist group gives 3.
                return _selectedAlbumsByName.Count + _selectedAlbumsByArtist.Count + _selectedAlbumsByGenre.Count;
            }
        }

        #endregion

        #region IAppBarSelectable

        /// <summary>
        /// Of the app bar actions, only play and queue are offered. The Show flags here and below
        /// are false, and their matching async methods return null rather than a task.
        /// </summary>
        public bool ShowDelete
        {
            get { return false; }
        }

        public bool ShowOffline
        {
            get { return false; }
        }

        public bool ShowRefresh
        {
            get { return false; }
        }

        public bool ShowPin
        {
            get { return false; }
        }

        public bool ShowUnPin
        {
            get { return false; }
        }

        public bool CanPlaySelected
        {
            get { return true; }
        }

        public bool CanQueueSelected
        {
            get { return true; }
        }

        public Task DeleteAsync()
        {
            return null;
        }
        
        public Task OfflineAsync()
        {
            return null;
        }

        public Task RefreshAsync()
        {
            return null;
        }

        public Task PinAsync()
        {
            return null;
        }

        public Task UnPinAsync()
        {
            return null;
        }

        /// <summary>
        /// The count is captured before DeselectAll empties the selection, so analytics logs
        /// selected items, not songs. For example, two selected albums of ten songs each log "2"
        /// while twenty songs reach the queue.
        /// </summary>
        public async Task PlaySelectionAsync()
        {
            if (PlaySelectionInProgress != null)
            {
                PlaySelectionInProgress();
            }

            int selectedCount = SelectedCount;
            IMyMusicQueue queue = MyMusicQueue;
            // SelectedItems first loads every selected album's songs, then the queue is replaced
            // with the result before the player is given the queue.
            queue.Play(await SelectedItems());
            await Player.SetPlaylistAsync(MyMusicQueue, true);
            DeselectAll();
            NavigateToPlayer();
            MusicAnalytics.LogAction(AnalyticsEventType.LocalMusicQueued, selectedCount.ToString(), false);
        }

        /// <summary>
        /// Appends the selection to the queue. The player's playlist is reset only when playback is
        /// Stopped or Closed. It logs the same analytics event type as PlaySelectionAsync.
        /// </summary>
        public async Task QueueSelectionAsync()
        {
            int selectedCount = SelectedCount;
            IMyMusicQueue queue = MyMusicQueue;
            await queue.Queue(await SelectedItems());
            if (Player.PlayState == MediaElementState.Stopped || Player.PlayState == MediaElementState.Closed)
            {
                await Player.SetPlaylistAsync(MyMusicQueue, true);
            }

            DeselectAll();
            NavigateToPlayer();
            MusicAnalytics.LogAction(AnalyticsEventType.LocalMusicQueued, selectedCount.ToString(), false);
        }

        public int SelectedCount
        {
            get { return SelectedAlbumsCount + _selectedSongs.Count; }
        }

        public void DeselectAll()
        {
            // Taken before clearing, so SelectionChanged fires only if the selection was
            // non-empty.
            int selectedCount = SelectedCount;
            ClearAlbumSelections();
            _selectedSongs.Clear();

            if (selectedCount > 0)
            {
                FireSelectionChanged();
            }

            if (ClearSelections != null)
            {
                ClearSelections();
            }
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);

            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asks the population service for a soft refresh; also run whenever the view becomes
        /// visible.
        /// </summary>
        public void CheckForChanges()
        {
            MyMusicLibraryPopulation.ForceSoftRefresh();
        }

        /// <summary>
        /// Each attach should be paired with DetachFromVisibilityChanged. Attaching twice
        /// subscribes the handler twice, giving two refresh requests per change.
        /// </summary>
        public void AttachToVisibilityChanged()
        {
            VisibilityModel.VisibilityChanged += OnVisibilityChanged;
        }

        public void DetachFromVisibilityChanged()
        {
            VisibilityModel.VisibilityChanged -= OnVisibilityChanged;
        }

        /// <summary>
        /// The full song is fetched by Id before album selections are cleared, so the clearing
        /// happens after the await. Being async void, the caller cannot await it or observe its
        /// exceptions. A null item changes nothing and raises no event.
        /// </summary>
        public async void AddToSelection(MyMusicSongMinimal addedItem)
        {
            if (addedItem != null)
            {
                MyMusicSong addedSong = await MyMusicLibraryView.GetSongFromIdAsync(addedItem.Id);
                ClearAlbumSelections();
                _selectedSongs.Add(addedSong);
                FireSelectionChanged();
            }
        }

        /// <summary>
        /// Only the three known album kinds are stored. Any other type, or null, matches no branch
        /// and adds nothing, yet songs are still cleared and SelectionChanged still fires.
        /// </summary>
        public void AddToSelection(MyMusicAlbumBase album)
        {
            _selectedSongs.Clear();
            if (album is MyMusicAlbumByName)
            {
                _selectedAlbumsByName.Add(album as MyMusicAlbumByName);
            }
            else if (album is MyMusicAlbumByArtist)
            {
                _selectedAlbumsByArtist.Add(album as MyMusicAlbumByArtist);
            }
            else if (album is MyMusicAlbumByGenre)
            {
                _selectedAlbumsByGenre.Add(album as MyMusicAlbumByGenre);
            }

            FireSelectionChanged();
        }

        public void RemoveFromSelection(MyMusicAlbumBase album)
        {
            _selectedSongs.Clear();
            if (album is MyMusicAlbumByName)
            {
                _selectedAlbumsByName.Remove(album as MyMusicAlbumByName);
            }
            else if (album is MyMusicAlbumByArtist)
            {
                _selectedAlbumsByArtist.Remove(album as MyMusicAlbumByArtist);
            }
            else if (album is MyMusicAlbumByGenre)
            {
                _selectedAlbumsByGenre.Remove(album as MyMusicAlbumByGenre);
            }

            FireSelectionChanged();
        }

        /// <summary>
        /// Matches by Id because the stored songs are the instances fetched in AddToSelection, not
        /// the minimal items handed in here. A missing Id leaves the songs unchanged but still
        /// clears albums and fires the event.
        /// </summary>
        public void RemoveFromSelection(MyMusicSongMinimal removedItem)
        {
            ClearAlbumSelections();
            IMyMusicSong songFound = _selectedSongs.FirstOrDefault(x => x.Id == removedItem.Id);
            if (songFound != null)
            {
                _selectedSongs.Remove(songFound);
            }

            FireSelectionChanged();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only transitions to visible trigger a change check; becoming hidden is ignored.
        /// </summary>
        private void OnVisibilityChanged(bool isVisible)
        {
            if (!isVisible)
            {
                return;
            }

            CheckForChanges();
        }

        private void FireSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private void ClearAlbumSelections()
        {
            _selectedAlbumsByArtist.Clear();
            _selectedAlbumsByGenre.Clear();
            _selectedAlbumsByName.Clear();
        }

        /// <summary>
        /// The first play or queue action ends first-time-use mode, then navigates home with the
        /// transition that scrolls to the player.
        /// </summary>
        private void NavigateToPlayer()
        {
            if (FirstTimeUse.IsFirstTimeUse)
            {
                FirstTimeUse.DisableIsFirstTimeUse();
            }

            Navigation.NavigateHome(TransitionConstants.ScrollToPlayer);
        }

        /// <summary>
        /// Changing the filter clears the selection and logs the filter name, or "&lt;Null&gt;"
        /// when no filter is given.
        /// </summary>
        public void ChangeMode(MyMusicFilter? mode)
        {
            DeselectAll();
            MusicAnalytics.LogAction(AnalyticsEventType.LocalMusicFilterChanged, mode.HasValue ? mode.ToString() : "<Null>",
                false);
        }

        #endregion

        /// <summary>
        /// Because the flag is set before awaiting initialisation, a second call made while the
        /// first is still running returns immediately, before the library is ready.
        /// </summary>
        public async Task LoadData()
        {
            if (_loadCalled)
            {
                return;
            }

            _loadCalled = true;

            await MyMusicLibraryView.InitialiseAsync();
            LoadFilter();
        }

        private void LoadFilter()
        {
            // The order here fixes what each SelectedGroupingMode index means: 0 artists, 1
            // albums, 2 tracks, 3 genres.
            GroupingModes.ReplaceWith(new[]
            {
                Translation.MyMusicFilterArtists , 
                Translation.MyMusicFilterAlbums, 
                Translation.MyMusicFilterTracks,
                Translation.MyMusicFilterGenres
            });

            if (SettingsService.ContainsKey(SelectedGroupingModeKey))
            {
                var storedMode = SettingsService.Get<int>(SelectedGroupingModeKey);
                // Only 1 to Count-1 is restored; 0, negative or too large values fall back to 0.
                // For example, stored 2 restores tracks, while stored 5 with four modes gives
                // artists.
                if (storedMode > 0 && storedMode < GroupingModes.Count)
                {
                    SelectedGroupingMode = storedMode;
                    return;
                }

                SelectedGroupingMode = 0;
                return;
            }

            SelectedGroupingMode = 0;
        }

        #region Command Methods

        /// <summary>
        /// Clears the selection, fetches the full song by Id, and plays it as a one-song queue.
        /// </summary>
        private async void OnPlaySongCommand(MyMusicSongMinimal myMusicSongMinimal)
        {
            DeselectAll();
            MyMusicSong selectedSong = await MyMusicLibraryView.GetSongFromIdAsync(myMusicSongMinimal.Id);
            await PlayMyMusicCore(new List<IMyMusicSong> {selectedSong});
            NavigateToPlayer();
        }

        /// <summary>
        /// Plays the whole active album starting at the tapped song. This relies on ActiveAlbum
        /// having been set by ShowAsActiveAlbumCommand.
        /// </summary>
        private async void OnPlaySongFromAlbumViewCommand(IMyMusicSong song)
        {
            DeselectAll();
            await PlayMyMusicCore(ActiveAlbum.Songs.ToList(), song);
            NavigateToPlayer();
        }

        private async void OnPlayAlbumCommand(MyMusicAlbumBase album)
        {
            // Awaited so the album's Songs are loaded before being copied into the queue list.
            await MyMusicLibraryView.ActivateAlbum(album);
            await PlayMyMusicCore(album.Songs.ToList());
            NavigateToPlayer();
        }

        private async void OnForceRefreshCommand()
        {
            // Only the Ok button runs ForceRefreshConfirmed; Cancel just closes the dialog.
            await MessageDialog.ShowAsync(Translation.MyMusicDatabaseRefreshConfirmFlyoutBody,
                string.Empty,
                new[]
                {
                    new MessageDialogCommand(MessageDialogCommandType.Ok, ForceRefreshConfirmed),
                    new MessageDialogCommand(MessageDialogCommandType.Cancel)
                });
        }

        private void ForceRefreshConfirmed()
        {
            // Clears selections across the app before the library is fully rebuilt.
            GlobalSelectionManager.DeselectAll();
            MyMusicLibraryPopulation.ForceRefresh();
        }

        private void OnShowAsActiveAlbumCommand(MyMusicAlbumBase album)
        {
            // Setting ActiveAlbum starts activation, and setting ShowActiveAlbum then clears any
            // selection. The details event is raised only if a handler is attached, and it is
            // deferred to the UI dispatcher.
            ActiveAlbum = album;
            ShowActiveAlbum = true;

            if (ShowAlbumDetails != null)
            {
                Dispatch.ToUiLazy(() => ShowAlbumDetails());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Without a starting song the queue's plain Play overload is used; otherwise playback
        /// starts at that song. In both cases the player then takes the queue.
        /// </summary>
        private async Task PlayMyMusicCore(List<IMyMusicSong> songs, IMyMusicSong startingSong = null)
        {
            if (startingSong == null)
            {
                MyMusicQueue.Play(songs);
            }
            else
            {
                MyMusicQueue.Play(songs, startingSong);
            }

            await Player.SetPlaylistAsync(MyMusicQueue, true);
        }

        /// <summary>
        /// All selected albums are activated concurrently so their Songs are filled.
        /// </summary>
        private async Task<List<IMyMusicSong>> SelectedItems()
        {
            var albumsToAdd = new List<MyMusicAlbumBase>();
            albumsToAdd.AddRange(_selectedAlbumsByName);
            albumsToAdd.AddRange(_selectedAlbumsByArtist);
            albumsToAdd.AddRange(_selectedAlbumsByGenre);

            // load the songs of all selected albums
            await Task.WhenAll(albumsToAdd.Select(x => MyMusicLibraryView.ActivateAlbum(x)));

            var songs = new List<IMyMusicSong>();

            // Songs are ordered by artist groups, then albums by name, then genres, which differs
            // from the activation order above. Manually picked songs come last; the selection
            // rules keep them exclusive of albums.
            songs.AddRange(_selectedAlbumsByArtist.SelectMany(x => x.Songs));
            songs.AddRange(_selectedAlbumsByName.SelectMany(x => x.Songs));
            songs.AddRange(_selectedAlbumsByGenre.SelectMany(x => x.Songs));

            // add any songs that have been manually selected
            songs.AddRange(_selectedSongs);

            return songs;
        }
     
        #endregion
    }
}
