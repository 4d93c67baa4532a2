/*
 * Supplies the tracks of a playlist stored in the local library to the on-demand playback base
 * class. SetPlayable must run first, since loading, the starting index and the next-track lookups
 * all read the playable's database id. Loading fetches the visible playlist items, converts them
 * to products and caches them until SourceChanged clears both the cache and the queue.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Library;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music;
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Playlists
{
    public class UserPlaylistPlaylistProvider : OnDemandPlaylistProviderBase, PlaylistProviders.IPlaylistProvider
    {
        private readonly ILibraryDataContext _dataContext;
        private UserPlaylistPlayable _playable;
        /// <summary>
        /// A count of one lets only one LoadProducts run at a time, so two concurrent loads cannot
        /// both fill PlaylistProducts.
        /// </summary>
        private readonly SemaphoreSlim _productLoad = new SemaphoreSlim(1);

        public UserPlaylistPlaylistProvider(IMusicClient musicClient, Account.IAccount account, IDispatcher dispatcher, Environment.ISoundQualitySelector soundQualitySelector, ILibraryDataContext dataContext, IPlaylistBufferFactory bufferFactory = null)
            : base(musicClient, account, dispatcher, soundQualitySelector, bufferFactory)
        {
            _dataContext = dataContext;
        }

        public override UserEventPlayType PlayType
        {
            get { return UserEventPlayType.UserPlaylistQueued; }
        }

        protected override async Task LoadProducts()
        {
            try
            {
                await _productLoad.WaitAsync();

                // A caller that waited on the semaphore finds the list already filled and returns
                // without fetching again.
                if (PlaylistProducts == null)
                {
                    // Hidden items are dropped, so a playlist of three items with one hidden
                    // yields two products.
                    PlaylistProducts = _dataContext.FetchPlaylistItems(_playable.Data.DatabaseId)
                        .Where(s => s.IsVisible)
                        .Select(s => s.ToProduct())
                        .ToList();

                    // An empty playlist leaves AutoPlayTrack unchanged.
                    if (PlaylistProducts != null && PlaylistProducts.Count > 0)
                    {
                        AutoPlayTrack = true;
                    }
                }
            }
            finally
            {
                _productLoad.Release();
            }
        }

        protected override int GetStartingTrackIndex()
        {
            return _playable.StartIndex;
        }

        public void SetPlayable(UserPlaylistPlayable playable)
        {
            _playable = playable;
            Name = _playable.Name;
        }

        public void SourceChanged()
        {
            // Setting null makes the next LoadProducts fetch again from the data context.
            PlaylistProducts = null;
            Queue.Clear();
        }

        protected override int OnRestoreItemFetchNextSongIndex(Types.IPlaylistItem item)
        {
            return _dataContext.FetchPlaylistNextTrackIndex(_playable.Data.DatabaseId);
        }

        protected override void SetPlaybackIndex(int index)
        {
            // The stored index is what OnRestoreItemFetchNextSongIndex reads back on restore.
            _dataContext.UpdatePlaylistNextTrackIndex(_playable.Data.DatabaseId, index);
        }
    }
}
