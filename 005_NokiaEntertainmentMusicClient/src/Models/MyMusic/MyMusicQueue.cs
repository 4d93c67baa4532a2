/*
 * Keeps the local music play queue: the visible, possibly shuffled list of playlist items, the
 * same items in their original order, and a JSON array of library file paths that is saved to a
 * restore file and handed out as seeds. Play, Queue and ConfigureAsync fill these lists through
 * CreatePlaylistItem, and ClearCore empties all three together. PositionIndex marks the current
 * item and keeps each item's IsPlaying flag in step with it. NextAsync, PreviousAsync and
 * CurrentAsync move or read that index and record a last-played time in the data context.
 * Shuffling reorders only the items after the current one, and un-shuffling restores the saved
 * original order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Windows.Storage;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic
{
    internal sealed class MyMusicQueue : InitialisableLockBase, IMyMusicQueue
    {
        private const string MyMusicQueueRestoreFile = "MyMusicQueueRestore.txt";

        /// <summary>
        /// Fixed id that the Id property reports for this queue.
        /// </summary>
        public const int MyMusicPlaylistId = -696969;

        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IGenreImageProvider GenreImageProvider { private get; set; }

        [Inject]
        public IMyMusicDataContext MyMusicDataContext { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Items in play order, which is shuffled after Shuffle; PositionIndex indexes into this
        /// list.
        /// </summary>
        private readonly OptimisedObservableCollection<ObservableMyMusicLocalPlaylistItem> _mediaListLocal = new OptimisedObservableCollection<ObservableMyMusicLocalPlaylistItem>();
        /// <summary>
        /// The same items in the order they were added; UnShuffle copies it back into the visible
        /// list.
        /// </summary>
        private readonly List<ObservableMyMusicLocalPlaylistItem> _mediaListLocalCopy = new List<ObservableMyMusicLocalPlaylistItem>();
        /// <summary>
        /// File paths of library songs only, kept as a JSON array; it is written to the restore
        /// file and wrapped into a seed by Seeds.
        /// </summary>
        private readonly JArray _tracks = new JArray();
        
        private bool _isShuffled;
        private bool _isRepeating;
        private TimeSpan _duration;
        private int _positionIndex;
        private bool _isPlayingFromLibrary = true;
        
        public MyMusicQueue(IDispatcher dispatcher)
            : base(dispatcher)
        {
            IsShuffled = false;
        }

        public bool CanShuffle
        {
            get
            {
                return true;
            }
        }

        public bool IsShuffled
        {
            get
            {
                return _isShuffled;
            }
            set
            {
                // QueueChanged is raised only when SetProperty returns true.
                if (SetProperty(ref _isShuffled, value))
                {
                    if (QueueChanged != null)
                    {
                        QueueChanged();
                    }
                }
            }
        }

        public bool CanRepeat
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// AddToQueue appends to whatever is already queued, so existing items and the current
        /// position are kept.
        /// </summary>
        public async Task Queue(IList<IMyMusicSong> mediaList)
        {
            await AddToQueue(mediaList);

            if (QueueChanged != null)
            {
                QueueChanged();
            }
        }

        public void Play(IList<IMyMusicSong> mediaList, IMyMusicSong startSong)
        {
            // AddToQueue adds its items synchronously before its first await, so the lookup below
            // already sees the new list.
            Play(mediaList);

            // Items are matched on StoreId against the song id as a string; if nothing matches,
            // IndexOf(null) gives -1 and no item is marked as playing.
            var chosenItem = _mediaListLocal.FirstOrDefault(x => x.StoreId == startSong.Id.ToString());

            PositionIndex = _mediaListLocal.IndexOf(chosenItem);
        }

        public void Play(IList<IMyMusicSong> mediaList)
        {
            // The stored list is not cleared here, because AddToQueue writes the new path list.
            ClearCore(false);
            AddToQueue(mediaList);
            // The queue is treated as a library queue if at least one song comes from the local
            // library; Name picks its title from this flag.
            _isPlayingFromLibrary = mediaList.Any(m => m.MediaSource == MyMusicMediaSource.LocalLibrary);
        }

        public void Shuffle()
        {
            if (_mediaListLocal == null || _mediaListLocal.Count == 0)
            {
                return;
            }

            // Shuffle works as a toggle: calling it on a shuffled queue restores the original
            // order.
            if (IsShuffled == true)
            {
                UnShuffle();
                return;
            }

            // Only the songs after the current one are reordered. For example, with five items and
            // PositionIndex 1, items 2 to 4 are removed and added back in random order, while
            // items 0 and 1 stay in place. With PositionIndex -1, the whole list is shuffled.
            var songsAfterCurrent = new List<ObservableMyMusicLocalPlaylistItem>();
            var finalIndex = _mediaListLocal.Count;

            for (int i = PositionIndex + 1; i < finalIndex; ++i)
            {
                songsAfterCurrent.Add(_mediaListLocal[i]);
            }

            foreach (var song in songsAfterCurrent)
            {
                _mediaListLocal.Remove(song);
            }

            _mediaListLocal.AddRange(SwapElements(songsAfterCurrent));

            IsShuffled = true;
        }

        public bool IsRepeating
        {
            get
            {
                return _isRepeating;
            }
            set
            {
                if (SetProperty(ref _isRepeating, value))
                {
                    if (QueueChanged != null)
                    {
                        QueueChanged();
                    }
                }
            }
        }
        
        public void Clear()
        {
            ClearCore(true);
        }

        public OptimisedObservableCollection<ObservableMyMusicLocalPlaylistItem> Items
        {
            get
            {
                return _mediaListLocal;
            }
        }

        public TimeSpan Duration
        {
            get
            {
                return _duration;
            }
            private set
            {
                SetProperty(ref _duration, value);
            }
        }
        
        public event Action QueueChanged;

        /// <summary>
        /// The index moves before the last-played time is stored, so the time is recorded for the
        /// item being returned.
        /// </summary>
        public async Task<IPlaylistItem> NextAsync()
        {
            var playlistItem = GetNextMediaSong();
            await UpdateLastPlayedAsync(playlistItem);

            return playlistItem;
        }

        public async Task<IPlaylistItem> CurrentAsync()
        {
            // An index outside the list is reset to 0 before reading, so a new queue starts at its
            // first item.
            if (PositionIndex < 0 || PositionIndex >= _mediaListLocal.Count)
            {
                PositionIndex = 0;
            }

            if (_mediaListLocal.Count == 0 || PositionIndex >= _mediaListLocal.Count)
            {
                return null;
            }

            var item = _mediaListLocal[PositionIndex];
            await UpdateLastPlayedAsync(item);

            return item;
        }

        private async Task UpdateLastPlayedAsync(IPlaylistItem playlistItem)
        {
            if (playlistItem == null)
            {
                return;
            }

            // StoreId is parsed as a long, so it must hold a numeric id.
            await MyMusicDataContext.UpdateLastPlayedAsync(long.Parse(playlistItem.StoreId));
        }

        /// <summary>
        /// There is nothing to refresh because the queue holds only local items.
        /// </summary>
        public Task RefreshAsync()
        {
            return TaskUtility.NoOperation();
        }

        public async Task<IPlaylistItem> PreviousAsync()
        {
            var playlistItem = GetPreviousMediaSong();
            await UpdateLastPlayedAsync(playlistItem);

            return playlistItem;
        }

        private async Task AddToQueue(IList<IMyMusicSong> mediaList)
        {
            // The original-order copy is built from every song in the batch, before any shuffling.
            CreateOrderedPlayListCopy(mediaList);

            // While shuffle is on, each new batch is randomised before it is added, so queued
            // songs do not show up in order.
            var tempMediaList = IsShuffled ? SwapSongs(mediaList) : mediaList;

            foreach (var song in tempMediaList)
            {
                var path = song.Path;

                // Songs without a path are not added to the visible list.
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }

                var playlistItem = CreatePlaylistItem(song);

                if (playlistItem == null)
                {
                    continue;
                }

                // Only local-library paths are saved, so songs opened directly from a file are
                // played but not restored later.
                if (song.MediaSource == MyMusicMediaSource.LocalLibrary)
                {
                    _tracks.Add(new JValue(path));
                }

                _mediaListLocal.Add(playlistItem);
            }

            GetDuration();

            // The whole path array, including earlier batches, is saved on each call, so the
            // restore file always holds the full queue.
            await WriteQueueText(_tracks.ToString(Formatting.None));
        }

        private async Task WriteQueueText(string text)
        {
            await Serialiser.SaveAsync(MyMusicQueueRestoreFile, text);
        }

        private void CreateOrderedPlayListCopy(IList<IMyMusicSong> mediaList)
        {
            foreach (var song in mediaList)
            {
                var playlistItem = CreatePlaylistItem(song);

                if (playlistItem != null)
                {
                    _mediaListLocalCopy.Add(playlistItem as ObservableMyMusicLocalPlaylistItem);
                }
            }
        }

        /// <summary>
        /// Sorts by a fresh random key for each item and copies the result into an array, so the
        /// order is fixed once and does not change on every enumeration.
        /// </summary>
        private IEnumerable<ObservableMyMusicLocalPlaylistItem> SwapElements(List<ObservableMyMusicLocalPlaylistItem> playlistItems)
        {
            var random = new Random();

            return playlistItems.OrderBy(x => random.Next()).ToArray();
        }

        private IEnumerable<IMyMusicSong> SwapSongs(IList<IMyMusicSong> songs)
        {
            var random = new Random();
            return songs.OrderBy(x => random.Next()).ToArray();
        }

        /// <summary>
        /// The original order moves the current track to a new index, so RefreshCurrentTrackIndex
        /// finds it again through the player's current item.
        /// </summary>
        private void UnShuffle()
        {
            _mediaListLocal.ReplaceWith(_mediaListLocalCopy);
            RefreshCurrentTrackIndex();
            IsShuffled = false;
        }

        /// <summary>
        /// Rebuilds the queue from a seed made by Seeds: the first seed's Data is read as a JSON
        /// array of file paths, and the item whose StoreId matches storeId becomes current and is
        /// returned.
        /// </summary>
        public async Task<IPlaylistItem> ConfigureAsync(string storeId, SeedCollection seeds)
        {
            // The restore file is kept here, because it may be the source of these seeds.
            ClearCore(removeStoredList: false);

            try
            {
                var trackStoreId = seeds.FirstOrDefault().Data;

                if (!String.IsNullOrEmpty(trackStoreId))
                {
                    var tracks = JArray.Parse(trackStoreId);

                    foreach (var track in tracks)
                    {
                        // A file that cannot be opened is logged and skipped, so one missing track
                        // does not stop the rest of the queue from loading.
                        try
                        {
                            var trackPath = track.Value<string>();
                            var file = await StorageFile.GetFileFromPathAsync(trackPath);

                            if (file != null)
                            {
                                var nextSong = new LocalMyMusicSong(file, MyMusicMediaSource.LocalLibrary).ToMyMusicSong();
                                var playlistItem = CreatePlaylistItem(nextSong);

                                if (playlistItem != null)
                                {
                                    // Paths are added back to _tracks, so Seeds and the next save
                                    // again describe the restored queue.
                                    _tracks.Add(new JValue(trackPath));
                                    _mediaListLocal.Add(playlistItem as ObservableMyMusicLocalPlaylistItem);
                                    _mediaListLocalCopy.Add(playlistItem as ObservableMyMusicLocalPlaylistItem);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Logger.Debug(this, "Failed to resume: {0}", track);
                        }
                    }

                    GetDuration();
                    
                    int index = 0;

                    for (index = 0; index < _mediaListLocal.Count; index++)
                    {
                        var item = _mediaListLocal[index];

                        if (item.StoreId == storeId)
                        {
                            PositionIndex = index;
                            return item;
                        }
                    }
                }
                else
                {
                    // Empty seed data means there is nothing to resume, so the stored queue is
                    // wiped.
                    ClearQueueFile();
                }
            }
            catch (Exception)
            {
                // Any other failure, such as data that is not a JSON array, clears everything,
                // including the restore file.
                ClearCore(true);
            }

            // Null is returned when the data is empty, when a failure occurred, or when no item
            // matches storeId; in the last case the loaded items stay queued.
            return null;
        }

        public string TrackId { get; set; }

        public string SessionId { get; private set; }

        public SeedCollection Seeds
        {
            get
            {
                // Seeds wraps the current path array as JSON text; ConfigureAsync reads this same
                // form back.
                return new SeedCollection(Seed.FromFileId(_tracks.ToString(Formatting.None)));
            }
        }

        public bool IsStreamingPlaylist
        {
            get { return false; }
        }

        public bool IsSkipRestricted
        {
            get { return false; }
        }

        public bool HasNext
        {
            get
            {
                // With repeat on, there is always a next item as long as the queue is not empty;
                // otherwise the current item must not be the last one.
                return _mediaListLocal.Count > 0
                    && (IsRepeating || PositionIndex < _mediaListLocal.Count - 1);
            }
        }

        public bool HasPrevious
        {
            get
            {
                return IsRepeating || PositionIndex > 0;
            }
        }

        public int PositionIndex
        {
            get { return _positionIndex; }

            set
            {
                // The old item's playing flag is cleared first, so at most one item is marked as
                // playing.
                if (_positionIndex >= 0 && _positionIndex < _mediaListLocal.Count)
                {
                    _mediaListLocal[_positionIndex].IsPlaying = false;
                }

                _positionIndex = value;

                // Values below -1 are clamped, so -1 is the single "nothing selected" value. For
                // example, setting -3 stores -1 and flags no item.
                if (_positionIndex < -1)
                {
                    _positionIndex = -1;
                }

                if (_positionIndex >= 0 && _positionIndex < _mediaListLocal.Count)
                {
                    _mediaListLocal[_positionIndex].IsPlaying = true;
                }
            }
        }

        public int Id
        {
            get
            {
                return MyMusicPlaylistId;
            }
        }

        public string Name
        {
            get
            {
                return _isPlayingFromLibrary ? Translation.MyMusicSectionTitle : Translation.NowPlayingFromMyComputerLabel;
            }
        }

        protected override Task<bool> InitialiseCore()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// After Reset, the next NextAsync moves to index 0, and CurrentAsync also falls back to
        /// index 0.
        /// </summary>
        public void Reset()
        {
            PositionIndex = -1;
        }
        
        public GarvaToErrorState ErrorState
        {
            get
            {
                return GarvaToErrorState.None;
            }
        }

        #region Private methods

        private void ClearQueueFile()
        {
            // The restore file is overwritten with an empty string on a background dispatch, so
            // the caller does not wait for the write.
            Dispatch.ToBackground(async () =>
            {
                await WriteQueueText(String.Empty);
            });
        }

        private void ClearCore(bool removeStoredList)
        {
            // All three lists are cleared together, so the original-order copy and the saved paths
            // never describe a different queue from the visible one.
            _tracks.Clear();
            _mediaListLocal.Clear();
            _mediaListLocalCopy.Clear();
            // Setting -1 through the property clears the playing flag, but that flag's item has
            // already been removed by the Clear above.
            PositionIndex = -1;
            Duration = TimeSpan.Zero;
            _isPlayingFromLibrary = true;

            if (removeStoredList)
            {
                ClearQueueFile();
            }

            if (_mediaListLocalCopy != null)
            {
                _mediaListLocalCopy.Clear();
            }

            if (QueueChanged != null)
            {
                QueueChanged();
            }
        }

        private void GetDuration()
        {
            // Total length is the sum of the items' durations in ticks. For example, items of 3
            // and 4 minutes give 7 minutes.
            Duration = new TimeSpan(Items.Sum(x => x.Duration.Ticks));
        }

        /// <summary>
        /// A null song gives null, which callers skip. Library and file-launch songs are wrapped
        /// for the dispatcher, and any other source throws NotSupportedException.
        /// </summary>
        private ObservableMyMusicLocalPlaylistItem CreatePlaylistItem(IMyMusicSong nextSong)
        {
            ObservableMyMusicLocalPlaylistItem playlistItem = null;

            if (nextSong != null)
            {
                if (nextSong.MediaSource == MyMusicMediaSource.LocalLibrary
                    || nextSong.MediaSource == MyMusicMediaSource.LocalFileLaunch)
                {
                    var mediaItem = new MyMusicLocalPlaylistItem(nextSong);
                    playlistItem = new ObservableMyMusicLocalPlaylistItem(Dispatch, mediaItem);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }

            return playlistItem;
        }
        
        private IPlaylistItem GetNextMediaSong()
        {
            // Moving past the last item wraps to index 0 whether or not repeat is on; HasNext is
            // what tells callers that the end was reached. For example, with three items, index 2
            // becomes 3 and then 0.
            PositionIndex++;

            if (PositionIndex > _mediaListLocal.Count - 1)
            {
                if (IsRepeating)
                {
                    PositionIndex = 0;
                }
                else
                {
                    PositionIndex = 0;
                }
            }

            // On an empty queue, the index is left at 0 and no item is returned.
            if (_mediaListLocal.Count <= 0)
            {
               return null;
            }

            return _mediaListLocal[PositionIndex];
        }
        
        private IPlaylistItem GetPreviousMediaSong()
        {
            // Moving before the first item jumps to the last item when repeat is on; otherwise it
            // stays at 0. For example, with four items and repeat on, index 0 becomes 3.
            PositionIndex--;

            if (PositionIndex < 0)
            {
                if (IsRepeating)
                {
                    PositionIndex = _mediaListLocal.Count - 1;
                }
                else
                {
                    PositionIndex = 0;
                }
            }

            // The range check covers an empty queue, where wrapping gives -1 and no item is
            // returned.
            if (PositionIndex >= 0 && PositionIndex < _mediaListLocal.Count)
            {
                return _mediaListLocal[PositionIndex];
            }

            return null;
        }

        private void RefreshCurrentTrackIndex()
        {
            // Items are matched on StoreId; if the player's item is not in the list, the index
            // becomes -1.
            if (_mediaListLocal.Count > 0 && Player.CurrentPlaylistItem != null)
            {
                var chosenItem = _mediaListLocal.FirstOrDefault(x => x.StoreId == Player.CurrentPlaylistItem.StoreId);

                PositionIndex = _mediaListLocal.IndexOf(chosenItem);
            }
        }
        
        #endregion Private methods
    }
}
