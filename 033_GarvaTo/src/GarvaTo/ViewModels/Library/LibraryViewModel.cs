/*
 * Presents the stored music library as one flat observable list in which artist rows (or album
 * rows, when the upper-cased country code is "IN") expand in place to show their albums, and album
 * rows expand to show their songs. Resuming loads the list, then starts a background loop that
 * waits for a signal raised by library-change events and refreshes after a cool-down; pausing
 * unsubscribes from those events and stops the loop. View commands play, retry, select, expand and
 * delete rows, and a deletion also removes parent rows left empty and lowers their track counts.
 * Every change to Items runs on the UI thread, and the helper methods block until it has run, so
 * later index arithmetic sees the updated list.
 */
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Timers;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Download;
using GarvaTo.Features.Helpers;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playables;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Player;
using Cirrious.MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GarvaTo.ViewModels.Library
{
    /// <summary>
    /// Receives navigation parameters through the RequestParameters setter as well as through Init.
    /// </summary>
    public class LibraryViewModel : BaseViewModel, IRequestParametersListener
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ILibrarian _librarian;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IPlayer _player;
        private readonly IMvxMessenger _messenger;
        private readonly IClientSettings _clientSettings;
        /// <summary>
        /// Passed with _coolDownWait to the cool-down timer in the constructor; RefreshLoop awaits
        /// that timer before each refresh.
        /// </summary>
        private readonly TimeSpan _coolDownPeriod = TimeSpan.FromMilliseconds(1000);
        private readonly TimeSpan _coolDownWait = TimeSpan.FromMilliseconds(500);
        /// <summary>
        /// Set by LibraryChanged and waited on by RefreshLoop; it is reset only after the refresh
        /// that it triggered has finished.
        /// </summary>
        private ManualResetEventSlim _resetEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Stays -1 until ScrollToSelectedItemAsync finds the selected song's row.
        /// </summary>
        private int _scrollingIndex = -1;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first comparison with the librarian's LastUpdated
        /// forces a load.
        /// </summary>
        private DateTime _lastRefreshed;
        private bool _showEmptyState;
        private ICooldownTimer _coolDownTimer;
        private Task _updateLoop;
        /// <summary>
        /// Checked by RefreshLoop each time it comes round; cleared by StopRefreshLoop.
        /// </summary>
        private bool _runRefreshLoop;
        /// <summary>
        /// Replaced on every StartRefreshLoop; cancelling it wakes a loop that is blocked in
        /// _resetEvent.Wait.
        /// </summary>
        private CancellationTokenSource _refreshLoopCancellation = new CancellationTokenSource();
        private ILibraryItem _item;

        public LibraryViewModel(
            IMvxMessenger messenger,
            IInitiatePlayback initiatePlayback,
            IMessageBoxDisplayer messageBoxDisplayer,
            ILibrarian librarian,
            IPlayer player,
            ICooldownTimer cooldownTimer,
            IClientSettings clientSettings)
        {
            _messenger = messenger;
            _initiatePlayback = initiatePlayback;
            _messageBoxDisplayer = messageBoxDisplayer;
            _librarian = librarian;
            _player = player;
            _coolDownTimer = cooldownTimer;
            _clientSettings = clientSettings;

            // Configured once here, so every refresh in RefreshLoop uses the same 1000 ms period
            // and 500 ms wait.
            _coolDownTimer.Set(_coolDownPeriod, _coolDownWait);
            Items = new OptimisedObservableCollection<ILibraryItem>();
            // Items must use the UI dispatcher because rows are added and removed from background
            // continuations.
            Items.SetDispatcher(Dispatcher);
        }

        public void Init(string libraryItem)
        {
            // A null or empty argument leaves SelectedItem as it was.
            if (!string.IsNullOrEmpty(libraryItem))
            {
                ApplySelectedItemFromJson(libraryItem);
            }
        }

        public ILibraryItem SelectedItem { get; set; }

        public int ScrollingIndex
        {
            get { return _scrollingIndex; }
            set { SetProperty(ref _scrollingIndex, value); }
        }

        public ILibraryItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                SetProperty(ref _item, value);
            }
        }

        /// <summary>
        /// The argument is a serialised Product; only the Album and Song categories set
        /// SelectedItem, and any other category leaves it unchanged.
        /// </summary>
        private void ApplySelectedItemFromJson(string productString)
        {
            var productFromJson = SerialisationHelper.DeserialiseFromString<Product>(productString);
            if (productFromJson.Category == Category.Album)
            {
                SelectedItem = Album.FromProduct(productFromJson);
            }
            else if (productFromJson.Category == Category.Song)
            {
                SelectedItem = Song.FromProduct(productFromJson);
            }
        }

        public IDictionary<string, string> RequestParameters
        {
            get
            {
                // Only the setter is used; reading the parameters always gives null.
                return null;
            }

            set
            {
                if (value != null)
                {
                    if (value.ContainsKey("libraryItem"))
                    {
                        var id = value["libraryItem"];
                        if (id != null)
                        {
                            ApplySelectedItemFromJson(id);

                            // Reloads only when the list is already populated, because an empty
                            // list is loaded by ResumeHookAsync, which also scrolls to
                            // SelectedItem.
                            if (SelectedItem != null && Items.Count > 0)
                            {
                                LoadTopLevelItems();
                            }
                        }
                    }
                }
            }
        }

        public OptimisedObservableCollection<ILibraryItem> Items
        {
            get;
            private set;
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.MyMusic; }
        }

        protected override bool SupportsMiniPlayer
        {
            get { return true; }
        }

        /// <summary>
        /// Each read builds a new command that wraps the private handler; the other command
        /// properties below follow the same pattern.
        /// </summary>
        public IAsyncMusicCommand<ISong> PlaySongCommand
        {
            get { return new AsyncCommand<ISong>(DoPlaySong); }
        }

        public IAsyncMusicCommand<ILibraryItem> RemoveItemCommand
        {
            get { return new AsyncCommand<ILibraryItem>(OnRemoveItemCommand); }
        }

        public IAsyncMusicCommand<ILibraryItem> PlayArtistCommand
        {
            get { return new AsyncCommand<ILibraryItem>(OnPlayArtistCommand); }
        }

        public IAsyncMusicCommand<ILibraryItem> RetrySongCommand
        {
            get { return new AsyncCommand<ILibraryItem>(OnRetrySongCommand); }
        }

        public IAsyncMusicCommand<ILibraryItem> SelectItemCommand
        {
            get { return new AsyncCommand<ILibraryItem>(DoSelectItem); }
        }

        public IMusicCommand<ILibraryItem> FailureCommand
        {
            get { return new Command<ILibraryItem>(OnFailureCommand); }
        }

        public bool ShowEmptyState
        {
            get { return _showEmptyState; }
            set { SetProperty(ref _showEmptyState, value); }
        }

        public override void PauseHook()
        {
            // Handlers are detached before the loop is stopped, so no new signal or cool-down
            // notification arrives while it is shutting down.
            _player.PlayerDetailsChanged -= OnPlayerDetailsChanged;
            _librarian.LibraryChanged -= LibrarianOnLibraryChanged;
            StopRefreshLoop();
            _librarian.DownloadSongStatusChangedEventHandler -= OnLibrarianDownloadSongStatusChanged;
            base.PauseHook();
        }

        /// <summary>
        /// Clears the flag and cancels the running loop's token, so a loop blocked in Wait ends.
        /// </summary>
        private void StopRefreshLoop()
        {
            // Clearing the flag and cancelling the token together end the loop whether it is
            // waiting for a signal or about to come round.
            _updateLoop = null;
            _runRefreshLoop = false;
            _refreshLoopCancellation.Cancel();
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {   
            // Awaiting the refresh first means the list is loaded before the loop starts and
            // before change events can arrive.
            await RefreshItems();
            // The loop starts on a background thread because it blocks in Wait.
            Dispatcher.ToBackground(async () =>
            {
                StartRefreshLoop();
            });            
            _librarian.LibraryChanged += LibrarianOnLibraryChanged;
            _player.PlayerDetailsChanged += OnPlayerDetailsChanged;
            _librarian.DownloadSongStatusChangedEventHandler += OnLibrarianDownloadSongStatusChanged;

            await base.ResumeHookAsync(suppressNavigation);
        }

        public async Task ScrollToSelectedItemAsync()
        {
            if (SelectedItem == null)
            {
                return;
            }

            if (SelectedItem is Song)
            {
                var song = SelectedItem as Song;
                // A song is reached in three steps: expand its album artist, then its album, then
                // locate its row and set ScrollingIndex and Item.
                var artist = Items.OfType<IArtist>().FirstOrDefault(x => x.Id == song.AlbumArtistId);
                if (artist != null)
                {
                    ToggleArtist(artist);
                    var album = Items.OfType<IAlbum>().FirstOrDefault(x => x.Id == song.AlbumId);
                    if (album != null)
                    {
                        // The continuation runs once the album's songs have been inserted, so the
                        // song's row and index exist by then.
                        await ToggleAlbumAsync(album).ContinueWith(toggleTask =>
                        {
                            ScrollingIndex = Items.IndexOf(Items.FirstOrDefault(x => x.Id == song.Id));
                            Item = Items.FirstOrDefault(x => x.Id == song.Id);
                        });
                    }
                }
            }

            // An album is reached by expanding its artist and then the album itself; when no
            // artist row is present (album-level list), nothing is expanded.
            if (SelectedItem is Album)
            {
                var album = SelectedItem as Album;
                var artist = Items.OfType<IArtist>().FirstOrDefault(x => x.Id == album.ArtistId);
                if (artist != null)
                {
                    ToggleArtist(artist);
                    var libraryAlbum = Items.OfType<IAlbum>().FirstOrDefault(x => x.Id == album.Id);
                    if (libraryAlbum != null)
                    {
                        await ToggleAlbumAsync(libraryAlbum);
                    }
                }
            }
        }

        private async void OnLibrarianDownloadSongStatusChanged(object sender, StatusEventArgs statusEventArgs)
        {
            if (statusEventArgs is LibrarianStatusEventArgs<ISong>)
            {
                // A song in the Error state is shown as Ready again after 1.2 seconds, set on the
                // UI thread.
                var song = (statusEventArgs as LibrarianStatusEventArgs<ISong>).Item;
                if (song.DownloadStatus == DownloadStatus.Error)
                {
                    await Task.Delay(1200);
                    Dispatcher.ToUi(() => { song.DownloadStatus = DownloadStatus.Ready; });
                }
            }
        }

        private void StartRefreshLoop()
        {
            // Cancelling the previous token first makes any older loop that is still waiting
            // return before the new one starts.
            _refreshLoopCancellation.Cancel();
            _refreshLoopCancellation = new CancellationTokenSource();
            var token = _refreshLoopCancellation.Token;
            _updateLoop = new Task(() => RefreshLoop(token));
            // The flag is set before Start so that the new loop's first check of its while
            // condition passes.
            _runRefreshLoop = true;
            _updateLoop.Start();
        }

        private async Task DoPlaySong(ISong song)
        {
            // Failed songs open the retry-or-delete dialog instead of playing; songs that are
            // neither failed nor playable do nothing.
            if (song.IsFailed())
            {
                OnFailureCommand(song);
            }
            else if (song.DownloadStatus.IsPlayable())
            {
                ShowMiniPlayerIfNeeded();
                await _initiatePlayback.Play(song, false);
            }
        }

        private async Task DoSelectItem(ILibraryItem item)
        {
            Type itemType = item.GetType();
            // The runtime type is compared exactly, so only an instance of Song itself is played
            // here.
            if (itemType == typeof(ISong) || itemType == typeof(Song))
            {
                await DoPlaySong(item as ISong);
            }
            // ToggleItem does nothing for songs, so it only expands or collapses albums and
            // artists.
            await ToggleItem(itemType, item);
        }

        private void LibrarianOnLibraryChanged(object sender, EventArgs eventArgs)
        {
            // Setting the event wakes RefreshLoop, and Receive reports the change to the cool-down
            // timer so that a burst of changes leads to one refresh.
            _resetEvent.Set();
            _coolDownTimer.Receive();
        }

        private void OnFailureCommand(ILibraryItem libraryItem)
        {
            // The dialog is only for songs; any other item type shows nothing when a network is
            // available.
            if (DeviceDetails.IsNetworkAvailable)
            {
                var song = libraryItem as ISong;
                if (song != null)
                {
                    // Retry sits on the negative button and delete on the positive; title, body
                    // and sub-page all come from the song's DownloadStatus.
                    MessageBoxService.ShowDialog(new MessageBoxInfo
                    {
                        MessageTitle = song.DownloadStatus.ToOnDemandErrorTitle(),
                        MessageBody = new[] { song.DownloadStatus.ToOnDemandErrorBody() },
                        NegativeButtonLabel = Translation.C_RetryButton,
                        NegativeButtonAction = async result => await OnRetrySongCommand(song),
                        PositiveButtonLabel = Translation.C_DeleteButton,
                        PositiveButtonAction = result => OnRemoveItemCommand(song),
                        SubPageName = song.DownloadStatus.ToOnDemandNavigationSubPage(),
                        NegativeNavigationControl = NavigationControl.PrimaryButton,
                        PositiveNavigationControl = NavigationControl.SecondaryButton,
                        StayOnCurrentPage = true
                    });
                }
            }
            else
            {
                MessageBoxService.ShowGarvaToError(ErrorState.FailedNoNetwork, "LVM1");
            }
        }

        private void OnPlayerDetailsChanged(IPlayerDetails playerDetails)
        {
            if (Items.AnySafe())
            {
                // Uses the base PlayerDetails to decide on streaming; rows matching the reported
                // album and song ids are marked as playing only for stored playback.
                if (!PlayerDetails.IsStreaming)
                {
                    var albums = Items.Where(x => x.Id == playerDetails.AlbumId);
                    foreach (var album in albums)
                    {
                        Dispatcher.ToUi(() => album.IsPlaying = true);
                    }

                    var songs = Items.Where(x => x.Id == playerDetails.SongId);
                    foreach (var song in songs)
                    {
                        Dispatcher.ToUi(() => song.IsPlaying = true);
                    }
                }

                // Rows of the same kind with a different id are cleared whenever an id is
                // reported, even while streaming.
                if (!string.IsNullOrEmpty(playerDetails.AlbumId))
                {
                    foreach (var libraryItem in Items.Where(x => x.IsPlaying && x is IAlbum && x.Id != playerDetails.AlbumId))
                    {
                        Dispatcher.ToUi(() => libraryItem.IsPlaying = false);
                    }
                }

                if (!string.IsNullOrEmpty(playerDetails.SongId))
                {
                    foreach (var libraryItem in Items.Where(x => x.IsPlaying && x is ISong && x.Id != playerDetails.SongId))
                    {
                        Dispatcher.ToUi(() => libraryItem.IsPlaying = false);
                    }
                }
            }
        }

        private async Task OnRemoveItemCommand(ILibraryItem item)
        {
            // Analytics for the delete confirmation are recorded before the item type is checked.
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.Delete);
            NavigationAnalyticsCollector.RegisterSubPage(NavigationSubPage.MyMusicConfirmation);
            NavigationAnalyticsCollector.RegisterEndPoint();
            // Exact runtime-type checks: only Album and Song instances are removed; other types
            // are ignored.
            Type itemType = item.GetType();
            if (itemType == typeof(IAlbum) || itemType == typeof(Album))
            {
                await Dispatcher.ToUiAsync(async () => await RemoveAlbum(item as Album));
            }
            else if (itemType == typeof(ISong) || itemType == typeof(Song))
            {
                await Dispatcher.ToUiAsync(async () => await RemoveSong(item as Song));
            }
        }

        private async Task OnRetrySongCommand(ILibraryItem item)
        {
            if (!DeviceDetails.IsNetworkAvailable)
            {
                MessageBoxService.ShowGarvaToError(ErrorState.FailedNoNetwork, "ORVM1", null, true);
            }

            var song = item as Song;

            if (song != null)
            {
                // The retried song becomes the selection, so a later reload scrolls back to it.
                SelectedItem = item;
                // The status is set to Added before the librarian call, and set to AddFailed only
                // if the returned result reports failure.
                song.DownloadStatus = DownloadStatus.Added;
                var results = await _librarian.RetryAddSong(song);
                if (results.IsFailure)
                {
                    song.DownloadStatus = DownloadStatus.AddFailed;
                }
            }
        }

        private async Task RefreshItems()
        {
            // Loads when the list is empty or the librarian changed after the last load; for
            // example, with a last load at 10:00 and LastUpdated at 10:05 it reloads, and with
            // LastUpdated at 09:55 it does not.
            if (!Items.AnySafe() || _lastRefreshed < _librarian.LastUpdated)
            {
                await LoadTopLevelItems();
                _lastRefreshed = DateTime.UtcNow;
            }
        }

        private Task LoadTopLevelItems()
        {
            ILibraryItem[] items = null;
            var countryCode = _clientSettings.CountryCode?.ToUpperInvariant();
            // With the country code "IN" the top level is albums; with any other code, including a
            // missing one, it is artists.
            if (countryCode == "IN")
            {
                items = _librarian.FetchAlbums();
            }
            else
            {
                items = _librarian.FetchArtists();
            }
            // Computed from the fetched array before the UI update; a null or empty array shows
            // the empty state.
            ShowEmptyState = !items.AnySafe();

            // Replacing the rows collapses every expansion, after which expansion toward
            // SelectedItem is started again.
            return Dispatcher.ToUiAsync(() =>
            {
                Items.ReplaceWith(items);
                ScrollToSelectedItemAsync();
            });
        }

        /// <summary>
        /// Waits for the library-changed signal, then for the cool-down, so that a burst of changes
        /// causes one refresh. The event is reset only after the refresh. _runRefreshLoop and the
        /// loop's token are checked when the loop comes round; cancelling the token also ends a wait.
        /// </summary>
        private async Task RefreshLoop(CancellationToken token)
        {
            // Both the flag and this loop's own token are checked, so a loop left over from an
            // earlier resume stops even after a new one has set the flag.
            while (_runRefreshLoop && !token.IsCancellationRequested)
            {
                try
                {
                    // Cancelling the token makes Wait throw OperationCanceledException, which ends
                    // the loop.
                    _resetEvent.Wait(token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                Logger.Debug(this, "Changes to library detected while library visible - refreshing");
                await _coolDownTimer.Wait();
                await RefreshItems();
                // Resetting after the refresh lets the next Set start the next cycle.
                _resetEvent.Reset();
            }
        }

        private async Task ToggleAlbumAsync(IAlbum album, bool forceCollapse = false)
        {
            // Points at the row just below the album; when the album is last, this equals
            // Items.Count.
            int index = Items.IndexOf(album) + 1;

            // && binds tighter than ||, so this collapses when forced or when the next row exists
            // and is a song, i.e. the album is already open; for [Alb1, S1, Alb2] toggling Alb1
            // collapses, while toggling Alb2 expands.
            if (forceCollapse || index != Items.Count && !(Items[index] is IAlbum) && !(Items[index] is IArtist))
            {
                while (index < Items.Count && Items[index] is ISong)
                {
                    RemoveItem(index);
                }
            }
            else
            {
                //Remove items
                for (int i = 0; i < Items.Count;)
                {
                    if (Items[i] is ISong)
                    {
                        RemoveItem(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                //Add items
                var albumSongs = await _librarian.FetchAlbumSongs(album.Id, album.DetailArtistId);
                // Songs matching the current song id are marked as playing before insertion,
                // unless playback is streaming.
                if (!PlayerDetails.IsStreaming)
                {
                    foreach (ILibraryItem song in albumSongs.Where(x => x.Id == PlayerDetails.SongId))
                    {
                        song.IsPlaying = true;
                    }
                }
                // Recomputed because removing songs above the album moves it; for [Alb1, S1, S2,
                // Alb2], toggling Alb2 inserts at 2 after the removals, not at 4.
                int insertion = Items.IndexOf(album) + 1;
                AddItems(albumSongs, insertion);
            }
        }

        private async Task OnPlayArtistCommand(ILibraryItem item)
        {
            // Only exact Artist instances play; other types are ignored.
            if (item.GetType() == typeof(Artist))
            {
                // A failed song can come back when every song is failed, and then the failure
                // dialog is shown instead of playback.
                var song = await FetchFirstAvailableArtistTrackToPlay(item);
                if (song.IsFailed())
                {
                    OnFailureCommand(song);
                }
                else
                {
                    await _initiatePlayback.Play(song, true);
                }
            }            
        }

        private async Task<ISong> FetchFirstAvailableArtistTrackToPlay(ILibraryItem item)
        {
            var albums = _librarian.FetchArtistAlbums(item.Id);
            // Only the artist's first album is searched; an artist with no albums gives an empty
            // array to index into.
            var artistSongs = await _librarian.FetchAlbumSongs(albums[0].Id, albums[0].DetailArtistId);
            int index = 0;
            // Stops at the first song that has not failed, or at the last song; for [failed, ok,
            // ok] index is 1, and for [failed, failed] it is 1, a failed song.
            for (; index < artistSongs.Count() - 1 && artistSongs[index].IsFailed(); index++) ;

            return artistSongs[index];
        }

        private void ToggleArtist(IArtist artist)
        {
            int index = Items.IndexOf(artist) + 1;
            // The artist is collapsed when nothing or another artist follows it; then every
            // non-artist row is removed, its albums are fetched and inserted below it.
            if (index == Items.Count || Items[index] is IArtist)
            {
                for (int i = 0; i < Items.Count;)
                {
                    if (!(Items[i] is IArtist))
                    {
                        RemoveItem(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                // Albums matching the current album id are marked as playing before insertion,
                // whatever the streaming state.
                var fetchArtistAlbums = _librarian.FetchArtistAlbums(artist.Id);
                foreach (ILibraryItem album in fetchArtistAlbums.Where(x => x.Id == PlayerDetails.AlbumId))
                {
                    album.IsPlaying = true;
                }
                
                // Recomputed after the removals, which can move the artist up.
                int insertion = Items.IndexOf(artist) + 1;
                AddItems(fetchArtistAlbums, insertion);
            }
            else
            {
                // Collapsing removes albums and songs until the next artist or the end of the
                // list.
                while (index < Items.Count && !(Items[index] is IArtist))
                {
                    RemoveItem(index);
                }
            }
        }

        private Task ToggleItem(Type itemType, ILibraryItem item)
        {
            if (itemType == typeof(IAlbum) || itemType == typeof(Album))
            {
                // Returns the album's expand or collapse task, so DoSelectItem awaits it.
                return ToggleAlbumAsync(item as Album);
            }

            // Artist toggling runs synchronously, so the no-op task is returned after it.
            if (itemType == typeof(IArtist) || itemType == typeof(Artist))
            {
                ToggleArtist(item as IArtist);
            }

            return TaskUtility.NoOperation();
        }

        private async Task RemoveAlbum(IAlbum album)
        {
            ISong[] songs = await _librarian.FetchAlbumSongs(album.Id, album.DetailArtistId);
            // Only stored-media playback gives a song id; while streaming, nothing is stopped.
            string playingSong = PlayerModel.CurrentPlayable is StoredMediaPlayable ? PlayerModel.PlayerDetails.SongId : null;
            // Stop runs in the background and is not awaited, so deletion continues at once.
            await MakeSureDeletedSongIsNotPlaying(songs, playingSong);

            await _librarian.DeleteAlbum(album);
            // Captured before removal; after the album's songs and the album row go, this index
            // points at the row that followed it, and index - 1 is the row above.
            var indexOfAlbumItem = Items.IndexOf(album);
            await ToggleAlbumAsync(album, true);
            RemoveItem(album);


            // The artist row goes too when it has no albums left and sits directly above; for
            // [Artist, Album] removing Album leaves [Artist] at index 0.
            if (_librarian.FetchArtistAlbums(album.ArtistId).Length == 0 && indexOfAlbumItem > 0 && Items[indexOfAlbumItem - 1] is IArtist)
            {
                // When the artist is the only row left, the list is cleared instead of removing by
                // index.
                if (Items.Count == 1)
                {
                    ClearItems();
                }
                else
                {
                    RemoveItem(indexOfAlbumItem - 1);
                }
            }
            else
            {
                // Otherwise the artist above loses as many tracks as the album had songs.
                UpdateArtistSongCount(songs.Length, indexOfAlbumItem);
            }

            ShowEmptyState = !Items.Any();
        }
        private async Task MakeSureDeletedSongIsNotPlaying(ISong[] songs, string playingSong)
        {
            // With a null playingSong this matches only songs whose Id is null.
            if (Array.Exists(songs, x => x.Id == playingSong))
            {
                Dispatcher.ToBackground(async () =>
                    {
                        await PlayerModel.Stop();
                        _messenger.Publish(new CloseMiniPlayerMessage(this));
                    });
            }
        }
        private async Task RemoveSong(ISong song)
        {
            string playingSong = PlayerModel.CurrentPlayable is StoredMediaPlayable ? PlayerModel.PlayerDetails.SongId : null;
            if (song.Id == playingSong)
            {
                Dispatcher.ToBackground(async () => 
                                        {
                                            await PlayerModel.Stop();
                                            _messenger.Publish(new CloseMiniPlayerMessage(this));
                                        });
            }
            // Captured before deletion so that the album (index - 1) and artist (index - 2)
            // positions can be derived below.
            var indexOfSongItem = Items.IndexOf(song);

            await _librarian.DeleteSong(song);
            RemoveItem(song);

            // An empty result means the deleted song was the album's last.
            var songsForAlbum = await _librarian.FetchAlbumSongs(song.AlbumId, song.ArtistId);

            if (songsForAlbum.Length == 0)
            {                
                // The album's only song sat directly below it, so the album row is at index - 1.
                RemoveItem(indexOfSongItem - 1);

                // The artist is removed when it has no albums left and sits two rows above the
                // deleted song, i.e. directly above the removed album.
                if (_librarian.FetchArtistAlbums(song.AlbumArtistId).Length == 0 && indexOfSongItem >= 2 && Items[indexOfSongItem - 2] is IArtist)
                {
                    if (Items.Count == 1)
                    {
                        ClearItems();
                    }
                    else
                    {
                        RemoveItem(indexOfSongItem - 2);
                    }
                }
                else
                {
                    UpdateArtistSongCount(1, indexOfSongItem - 1);
                }
            }
            else
            {
                // Both counts are found by walking back from the song's old position, which still
                // points at rows below the parents after the removal.
                UpdateAlbumSongCount(1, indexOfSongItem);
                UpdateArtistSongCount(1, indexOfSongItem);
            }

            ShowEmptyState = !Items.Any();
        }

        private void UpdateAlbumSongCount(int numberRemoved, int removedItemPosition)
        {
            IAlbum albumToUpdateSongCount = null;

            // Walks back from the row above the given position to the nearest album; for [Artist,
            // Album, S1, S2] with S2 removed from 3, it checks S1 at 2, then finds Album at 1.
            for (int i = removedItemPosition - 1; albumToUpdateSongCount == null && i >= 0; i--)
            {
                albumToUpdateSongCount = Items[i] as IAlbum;
            }

            if (albumToUpdateSongCount != null)
            {
                albumToUpdateSongCount.AvailableTrackCount -= numberRemoved;
            }
        }

        private void UpdateArtistSongCount(int numberRemoved, int removedItemPosition)
        {
            IArtist artistToUpdateSongCount = null;

            // Same backward walk as for albums, stopping at the nearest artist above; nothing
            // changes when none exists.
            for (int i = removedItemPosition - 1; artistToUpdateSongCount == null && i >= 0; i--)
            {
                artistToUpdateSongCount = Items[i] as IArtist;
            }

            if (artistToUpdateSongCount != null)
            {
                artistToUpdateSongCount.TrackCount -= numberRemoved;
            }
        }

        private void RemoveItem(int index)
        {
            // Blocks until the UI thread has applied the change, so indexes read right after this
            // call match the list; the other Items helpers below do the same.
            Dispatcher.ToUiAsync(() => Items.RemoveAt(index)).Wait();
        }

        private void RemoveItem(ILibraryItem item)
        {
            Dispatcher.ToUiAsync(() => Items.Remove(item)).Wait();
        }

        private void ClearItems()
        {
            Dispatcher.ToUiAsync(() => Items.Clear()).Wait();
        }

        private void AddItems(IEnumerable<ILibraryItem> items, int index)
        {
            Dispatcher.ToUiAsync(() => Items.InsertRange(items, index)).Wait();
        }
    }
}
