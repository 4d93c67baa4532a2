/*
 * Turns a JSON object or an IPlayable into a playlist provider. The provider type is chosen by
 * matching the playable's Handler string against the type names of SeedCollection, ISong, Product
 * and Playlist; any other handler throws NotSupportedException. Every provider is built with
 * Mvx.IocConstruct and given its playable through SetPlayable. Streaming radio playables can be
 * served from a cache that PrefetchPlaylist fills, and each cache hit is immediately replaced by a
 * fresh prefetch. Non-streaming radio uses an offline mix provider and never touches the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.PlaylistProviders;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using ISong = GarvaTo.Features.Library.Types.ISong;
using Playlist = GarvaTo.Features.Library.Types.Playlist;

namespace GarvaTo.ViewModels.Models.Factories
{
    internal class PlaylistProviderFactory : IPlaylistProviderFactory
    {
        /// <summary>
        /// Holds at most one prefetched provider per playable, matched by the key type's equality.
        /// Every read and write happens inside a lock on this dictionary.
        /// </summary>
        private readonly Dictionary<IPlayable, DynamicApiPlaylistProvider> _playlistProviderCache = new Dictionary<IPlayable, DynamicApiPlaylistProvider>();

        private readonly IPlayableFactory _playableFactory;

        public PlaylistProviderFactory(IPlayableFactory playableFactory)
        {
            _playableFactory = playableFactory;
        }

        public IPlaylistProvider Build(JObject json)
        {
            var playable = _playableFactory.Build(json);
            return Build(playable);
        }

        public IPlaylistProvider Build(IPlayable playable)
        {
            // Matching uses plain type names, so a Handler of "Product" selects the on-demand
            // provider and "ISong" selects the stored-media provider.
            if (playable.Handler == typeof(SeedCollection).Name)
            {
                return BuildRadioPlaylistProvider(playable);
            }

            if (playable.Handler == typeof(ISong).Name)
            {
                return BuildStoredMediaPlaylistProvider(playable);
            }

            if (playable.Handler == typeof(Product).Name)
            {
                return BuildOnDemandPlaylistProvider(playable);
            }

            if (playable.Handler == typeof(Playlist).Name)
            {
                return BuildUserPlaylistPlaylistProvider(playable);
            }

            throw new NotSupportedException(string.Format("Unknown playlist provider handler: {0}", playable.Handler));
        }

        /// <summary>
        /// Callers must pass a RadioPlayable. Any other type becomes a null key after the cast, and
        /// Dictionary rejects null keys. InitialiseForCache is started on the thread pool and not
        /// awaited, so the cached provider may still be initialising when it is handed out.
        /// </summary>
        public void PrefetchPlaylist(IPlayable playable)
        {
            lock (_playlistProviderCache)
            {
                var playlistProvider = Mvx.IocConstruct<DynamicApiPlaylistProvider>();

                var radioPlayable = playable as RadioPlayable;
                playlistProvider.SetPlayable(radioPlayable);
                Task.Run(() => playlistProvider.InitialiseForCache());

                // The old entry is removed first because Dictionary.Add throws when the key
                // already exists.
                if (_playlistProviderCache.ContainsKey(radioPlayable))
                {
                    _playlistProviderCache.Remove(radioPlayable);
                }
                _playlistProviderCache.Add(radioPlayable, playlistProvider);
            }
        }

        private static IPlaylistProvider BuildOnDemandPlaylistProvider(IPlayable playable)
        {
            var playlistProvider = Mvx.IocConstruct<OnDemandPlaylistProvider>();
            playlistProvider.SetPlayable(playable as OnDemandPlayable);
            return playlistProvider;
        }

        private static IPlaylistProvider BuildUserPlaylistPlaylistProvider(IPlayable playable)
        {
            var playlistProvider = Mvx.IocConstruct<UserPlaylistPlaylistProvider>();
            playlistProvider.SetPlayable(playable as UserPlaylistPlayable);
            return playlistProvider;
        }

        private IPlaylistProvider BuildRadioPlaylistProvider(IPlayable playable)
        {
            var radioPlayable = playable as RadioPlayable;

            if (!radioPlayable.IsStreaming)
            {
                var playlistProvider = Mvx.IocConstruct<OfflineMixPlaylistProvider>();
                playlistProvider.SetPlayable(radioPlayable);
                return playlistProvider;
            }

            var provider = CheckForCachedProvider(radioPlayable);

            if (provider != null)
            {
                return provider;
            }

            var streaming = Mvx.IocConstruct<DynamicApiPlaylistProvider>();
            streaming.SetPlayable(radioPlayable);
            return streaming;
        }

        /// <summary>
        /// The lock is re-entrant for the same thread, so calling PrefetchPlaylist while holding it
        /// is allowed. The returned provider is swapped for a new prefetch of the same playable, so
        /// each cached provider is handed out only once.
        /// </summary>
        private IPlaylistProvider CheckForCachedProvider(IPlayable playable)
        {
            lock (_playlistProviderCache)
            {
                if (_playlistProviderCache.ContainsKey(playable))
                {
                    var cached = _playlistProviderCache[playable];
                    cached.MakeActive();
                    PrefetchPlaylist(playable);
                    return cached;
                }
            }
            return null;
        }

        private static IPlaylistProvider BuildStoredMediaPlaylistProvider(IPlayable playable)
        {
            var playlistProvider = Mvx.IocConstruct<StoredMediaPlaylistProvider>();
            playlistProvider.SetPlayable(playable as StoredMediaPlayable);
            return playlistProvider;
        }
    }
}
