/*
 * Supplies the product list for an on-demand playlist from a product cache and chooses the
 * starting track from a playable set beforehand. LoadProducts runs under its own one-slot
 * semaphore, so concurrent callers trigger at most one load while the list is still null. A
 * non-empty result turns on AutoPlayTrack. GetStartingTrackIndex reads _playable, so SetPlayable
 * has to be called before InitialiseCore asks for the start index. Each chosen or restored track
 * sets Name to its album name.
 */
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Cache;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists.PlaylistProviders;
using Nokia.Music.Private.Types.PrivatePartials;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music;

namespace GarvaTo.Features.Playlists
{
    public class OnDemandPlaylistProvider : OnDemandPlaylistProviderBase, IPlaylistProvider
    {
        private readonly IOnDemandPlaylistProductCache _playlistProductCache;
        private OnDemandPlayable _playable;
        private readonly SemaphoreSlim _productLoad = new SemaphoreSlim(1);

        public OnDemandPlaylistProvider(IMusicClient musicClient, IAccount account, IDispatcher dispatcher, IOnDemandPlaylistProductCache playlistProductCache, ISoundQualitySelector soundQualitySelector, IPlaylistBufferFactory bufferFactory = null)
            : base(musicClient, account, dispatcher, soundQualitySelector, bufferFactory)
        {
            _playlistProductCache = playlistProductCache;
        }

        public override UserEventPlayType PlayType
        {
            get { return UserEventPlayType.OnDemand; }
        }

        protected override async Task LoadProducts()
        {
            try
            {
                await _productLoad.WaitAsync();

                // The null check sits inside the lock, so a caller that waited sees the list
                // already loaded. If an earlier load returned null, the next call tries again.
                if (PlaylistProducts == null)
                {
                    PlaylistProducts = await _playlistProductCache.Load();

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
            // IndexOf gives -1 when the playable's product is not in the list. With no product
            // data or no list, playback starts at 0.
            return _playable.Data != null && PlaylistProducts != null
                ? PlaylistProducts.IndexOf(_playable.Data)
                : 0;
        }

        public void SetPlayable(OnDemandPlayable playable)
        {
            _playable = playable;
        }

        public void SourceChanged()
        {
            
        }

        protected override void CurrentTrackChosen(IPlaylistItem item)
        {
            Name = item.AlbumName;
        }
    }
}
