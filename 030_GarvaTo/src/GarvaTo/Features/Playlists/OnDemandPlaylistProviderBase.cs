/*
 * Turns a product list into a queue of playable items with stream links. The subclass's
 * LoadProducts fills PlaylistProducts. GetTracks picks a window of up to five products starting at
 * _nextSongIndex, wrapping at either end, and GetMediaStreamLinks requests links for window
 * products not yet queued, then rebuilds Queue in window order. NextAsync and PreviousAsync move
 * the index and pop the queue head, setting quality and next artwork. SetRestoredItem holds
 * _restoreSemaphore while it works out the index, and RefreshAsync waits on it meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Environment;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Media;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;

namespace GarvaTo.Features.Playlists
{
    public abstract class OnDemandPlaylistProviderBase : InitialisableLockBase
    {
        /// <summary>
        /// Largest window GetTracks returns, and so the most links requested in one call.
        /// </summary>
        private const int DefaultQueueSize = 5;
        private readonly IAccount _account;
        private readonly IPlaylistBufferFactory _bufferFactory;
        private readonly IMusicClient _musicClient;
        private readonly ISoundQualitySelector _soundQualitySelector;
        private readonly SemaphoreSlim _productLoad = new SemaphoreSlim(1);
        private readonly SemaphoreSlim _restoreSemaphore = new SemaphoreSlim(1);
        /// <summary>
        /// First item NextAsync popped since InitialiseCore cleared it. Popping an item with the
        /// same StoreId again counts as a full loop.
        /// </summary>
        private IPlaylistItem _initalPlayedItem;
        /// <summary>
        /// Index in PlaylistProducts one past the track last popped, and the start of the next
        /// forward window. Example: after initialising at 0 and one NextAsync, it is 1 while
        /// product 0 plays.
        /// </summary>
        private int _nextSongIndex;
        /// <summary>
        /// Set by SetRestoredItem until its background work ends. It is separate from the public
        /// IsRestoring, which InitialiseCore reads.
        /// </summary>
        private bool _isRestoring;

        public OnDemandPlaylistProviderBase(IMusicClient musicClient, IAccount account, IDispatcher dispatcher, ISoundQualitySelector soundQualitySelector, IPlaylistBufferFactory bufferFactory = null)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _account = account;
            _bufferFactory = bufferFactory ?? new DefaultPlaylistBufferFactory();
            _soundQualitySelector = soundQualitySelector;
            // An empty buffer exists from construction, so Queue.Count in NextAsync works before
            // any links are fetched.
            Queue = _bufferFactory.Create();
        }

        public event EventHandler<EventArgs> PlaylistUpdated;

        public bool AutoPlayTrack { get; protected set; }
        public ErrorState ErrorState { get; protected set; }
        public bool HasNext { get; protected set; }
        public bool HasPrevious { get; protected set; }
        public bool IsRestoring { get; set; }
        public bool IsSkipRestricted { get; set; }
        public bool IsStreamingPlaylist
        {
            get { return true; } // the playlist buffer is filled with product.
        }
        public string Name { get; protected set; }
        public bool IsPreReleaseContent
        {
            get { return false; }
        }
        public SeedCollection Seeds { get { return null; } }
        public string SessionId { get { return null; } }

        internal IList<IPlaylistItem> Queue { get; private set; }

        protected IList<Product> PlaylistProducts { get; set; }

        public Task<IPlaylistItem> FetchNextAsync()
        {
            IPlaylistItem item = Queue != null ? Queue.FirstOrDefault() : null;
            if (item != null)
            {
                ChooseDesiredQuality(item);
            }

            return Task.FromResult(item);
        }

        public async Task<IPlaylistItem> NextAsync()
        {
            await LoadProducts();

            // An empty queue means the window ran out or HandleError cleared it, so a window is
            // fetched from the current index before the index moves on. Example: with 12 products,
            // after five pops the index is 5. The refresh fetches products 5 to 9, the index
            // becomes 6 and product 5 is popped.
            if (Queue.Count == 0)
            {
                Logger.Warning(this, "NextAsync: queue contains no items, fetching links now");
                await RefreshAsync();
            }

            _nextSongIndex++;
            SetPlaybackIndex(_nextSongIndex);
            var currentQueuedTrack = PopQueueTrack();

            // AutoPlayTrack turns off once the popped track matches the first one played, which
            // happens when playback wraps back round to it.
            if (_initalPlayedItem == null)
            {
                // Store first 
                _initalPlayedItem = currentQueuedTrack;
            }
            else if (currentQueuedTrack != null && currentQueuedTrack.StoreId == _initalPlayedItem.StoreId)
            {
                AutoPlayTrack = false;
            }
            else
            {
                AutoPlayTrack = true;
            }

            return currentQueuedTrack;
        }

        public Task<IList<IPlaylistItem>> PeekAsync(int peekSize)
        {
            return Task.FromResult((IList<IPlaylistItem>)null);
        }

        public async Task<IPlaylistItem> PreviousAsync()
        {
            // Stepping back first makes the backward window start at the track to play. Example:
            // while product 3 plays the index is 4. It becomes 3, GetTracks returns products 2
            // onwards, and product 2 is popped, leaving the index one past it again.
            _nextSongIndex--;

            HasNext = true;
            AutoPlayTrack = true;

            await GetMediaStreamLinks(-1);

            return PopQueueTrack();
        }

        public async Task RefreshAsync(bool forceRefresh = false, bool newSession = false)
        {
            bool waited = false;
            try
            {
                // A restore in progress holds _restoreSemaphore, so this waits until the restore
                // has settled _nextSongIndex before fetching links from it.
                if (_isRestoring)
                {
                    await _restoreSemaphore.WaitAsync();
                    waited = true;
                }

                await LoadProducts();

                await GetMediaStreamLinks();
            }
            finally
            {
                // Releases only when a wait was taken, so the count stays at most one.
                if (waited)
                {
                    _restoreSemaphore.Release();
                }
            }
        }

        public void Reset()
        {
        }

        public async void SetRestoredItem(IPlaylistItem item)
        {
            // The flag makes RefreshAsync wait on _restoreSemaphore, which is held from here until
            // the background work releases it in its finally block.
            _isRestoring = true;
            CurrentTrackChosen(item);
            await _restoreSemaphore.WaitAsync();
            Dispatch.ToBackground(async () =>
            {
                try
                {
                    // Ensure we load the products before we try to set the track
                    await LoadProducts();

                    // Subclasses may map the restored item to an index. The default of -1 falls
                    // through to the lookup below.
                    _nextSongIndex = OnRestoreItemFetchNextSongIndex(item);
                    if (_nextSongIndex == -1)
                    {
                        // track not found. 'Add to' one-track playlist have no play me next list so _nextSong index will be -1.
                        // Set to the next embedded track (Play Me Next) or the first track.
                        var playMeNextTrack = PlaylistProducts.FirstOrDefault(p => p.Id == item.StoreId);
                        // Example: with products A, B and C, restored item B gives index 2, so C
                        // plays next. Item C gives 3, which equals Count and wraps to 0.
                        if (playMeNextTrack != null)
                        {
                            // The playMeNextTrack was in the list
                            _nextSongIndex = PlaylistProducts.IndexOf(playMeNextTrack) + 1; // Want to move to the next track
                            if (_nextSongIndex == PlaylistProducts.Count)
                            {
                                // It was the last - wrap around
                                _nextSongIndex = 0;
                            }
                        }
                        else
                        {
                            // This is the song replayed,(The song is  played a second time in a one-track playlist revealed by add to playlist) play the first track
                            _nextSongIndex = 0;
                        }
                    }
                    Logger.Debug(this, "Playback of track at index {0} restored", _nextSongIndex);
                }
                finally
                {
                    _restoreSemaphore.Release();
                    _isRestoring = false;
                }
            });
        }

        public abstract UserEventPlayType PlayType { get; }

        protected virtual int OnRestoreItemFetchNextSongIndex(IPlaylistItem item)
        {
            return -1;
        }

        /// <summary>
        /// Returns false without loading when EnsureAnonStateAsync fails. Otherwise it resets
        /// navigation so each initialisation starts fresh, with no first item, both directions
        /// enabled and the index taken from the subclass.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            var result = await _account.EnsureAnonStateAsync();

            if (result)
            {
                await LoadProducts();
                _initalPlayedItem = null;
                HasNext = true;
                HasPrevious = true;
                AutoPlayTrack = true;
                IsSkipRestricted = false;
                _nextSongIndex = GetStartingTrackIndex();

                // While the public IsRestoring is set, links are not fetched here, and success
                // only means products were found.
                if (IsRestoring)
                {
                    return PlaylistProducts != null && PlaylistProducts.Count > 0;
                }

                // Also false when the link request fails or when every window product is already
                // queued.
                return await GetMediaStreamLinks();
            }

            return false;
        }

        /// <summary>
        /// Expired links are dropped and the index steps back, so the next NextAsync fetches the
        /// same track again. Example: while product 3 plays the index is 4. It becomes 3, the empty
        /// queue refreshes from product 3, and product 3 is popped again. Other errors return
        /// false.
        /// </summary>
        public bool HandleError(ErrorState error)
        {
            if (error == ErrorState.StreamExpired)
            {
                Queue.Clear();
                _nextSongIndex--;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each handed-out item is switched to whatever quality the selector gives for High.
        /// </summary>
        private void ChooseDesiredQuality(IPlaylistItem item)
        {
            if (item == null)
            {
                return;
            }
            var qualityHigh = _soundQualitySelector.SelectQuality(SoundQuality.High);
            item.ChangeQuality(qualityHigh);
        }

        /// <summary>
        /// Returns true for an empty window or after a successful request that rebuilds Queue.
        /// Returns false when the request fails or no product is missing, leaving Queue as it was.
        /// </summary>
        private async Task<bool> GetMediaStreamLinks(int direction = 0)
        {
            Product[] comingNext = GetTracks(direction);
            if (comingNext.Length == 0)
            {
                return true;
            }
            // Products are matched to queued items by StoreId, so items that already hold links
            // are reused rather than requested again.
            Product[] streamsMissing = comingNext.Where(t => Queue.Any(q => q.StoreId == t.Id) == false).ToArray();

            if (streamsMissing.Length != 0)
            {
                Logger.Debug(this, "Generating stream links for {0} items: {1}", streamsMissing.Length, string.Join("|", streamsMissing.Select(x => x.Name)));

                var quality = _soundQualitySelector.RequestQuality(SoundQuality.High);
                var response = await _musicClient.GetMediaLinksAsync(quality, streamsMissing.Select(p => p.Id).ToArray());

                if (response.Succeeded)
                {
                    foreach (var item in streamsMissing)
                    {
                        var link = response.Result.Links.FirstOrDefault(x => x.Id == item.Id);
                        if (link == null)
                        {
                            Logger.Warning(this, "No media links in response for item id {0}", item.Id);
                            // A product without a link still enters the new queue below, with its
                            // sources unchanged.
                            continue;
                        }
                        var uris = link.LinkUris;

                        item.HighQualitySource = uris.ContainsKey(SoundQuality.High) ? uris[SoundQuality.High] : null;
						item.StandardSource = uris.ContainsKey(SoundQuality.Normal) ? uris[SoundQuality.Normal] :
                            (uris.ContainsKey(SoundQuality.NonCellular) ? uris[SoundQuality.NonCellular] : null);
                    }

                    // The new queue follows window order, and queued items outside the window are
                    // dropped.
                    var queue = new List<IPlaylistItem>();
                    foreach (var item in comingNext)
                    {
                        var product = streamsMissing.FirstOrDefault(s => s.Id == item.Id);
                        if (product != null)
                        {
                            queue.Add(new ProductPlaylistItem(product, SoundQuality.High));
                        }
                        else
                        {
                            var playlistItem = Queue.FirstOrDefault(q => q.StoreId == item.Id);
                            if (playlistItem != null)
                            {
                                queue.Add(playlistItem);
                            }
                        }
                    }
                    Queue = _bufferFactory.Create(queue);
                    return true;
                }
            }

            return false;
        }

        private Product[] GetTracks(int direction)
        {
            // Going backward from index 0, the index becomes Count and only the last product is
            // returned. The next NextAsync then wraps forward to 0.
            if (direction == -1)
            {
                // Backwards.
                if (_nextSongIndex == 0)
                {
                    // Wrap around
                    _nextSongIndex = PlaylistProducts.Count;

                    // Get the last track
                    return new Product[] { PlaylistProducts.Last() };
                }
                if (_nextSongIndex == -1)
                {
                    // Wrapping around
                    _nextSongIndex = PlaylistProducts.Count - 1;
                }

                // The window starts one before the index, at the track about to be popped.
                return PlaylistProducts.Skip(_nextSongIndex - 1).Take(DefaultQueueSize).ToArray();
            }

            // Forwards.
            if (_nextSongIndex >= PlaylistProducts.Count)
            {
                // Wrap around
                _nextSongIndex = 0;
            }

            // Example with 12 products: index 10 gives products 10 and 11, since Take stops at the
            // end rather than wrapping. Index 12 resets to 0 and gives products 0 to 4.
            return PlaylistProducts.Skip(_nextSongIndex).Take(DefaultQueueSize).ToArray();
        }

        /// <summary>
        /// Removes and returns the head of Queue, or null when it is empty. NextArtwork takes the
        /// next queued item's artwork, or the track's own when the queue is now empty.
        /// </summary>
        private IPlaylistItem PopQueueTrack()
        {
            var track = Queue.FirstOrDefault();
            if (track != null)
            {
                Queue.Remove(track);

                CurrentTrackChosen(track);

                ChooseDesiredQuality(track);

                // get next track in list
                var nextTrack = Queue.FirstOrDefault();

                // check that it's not nothing - if it is set the artwork to the 
                // currentitem artwork
                if (nextTrack != null)
                {
                    track.NextArtwork = nextTrack.Artwork;
                }
                else
                {
                    track.NextArtwork = track.Artwork;
                }
            }

            return track;
        }

        private void RaisePlaylistUpdated()
        {
            if (PlaylistUpdated != null)
            {
                PlaylistUpdated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Hook called with each popped track and with a restored item. It does nothing by default.
        /// </summary>
        protected virtual void CurrentTrackChosen(IPlaylistItem item)
        {
            
        }

        protected virtual void SetPlaybackIndex(int index)
        {
        }

        protected abstract Task LoadProducts();

        protected abstract int GetStartingTrackIndex();
    }
}
