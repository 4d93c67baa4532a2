/*
 * Resolves track and artwork sources against a local media cache and records user events to a
 * history, as a base for derived track providers. The history is passed to the constructor and
 * used both by LogUserEventAsync and by derived classes through History; all other dependencies
 * are set by property injection. Derived classes build the user event and state whether they need
 * a network connection. That flag decides, in CheckCacheForTrackIfOfflineAsync, whether a cache
 * miss keeps the streaming URI or clears it. CheckCacheForTrack takes that choice as its
 * onlyFromCache argument instead.
 */
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.UserHistory;
using Nokia.Media.AudioAgent.Core.Models.Version;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Phone.Location;
using Nokia.Utilities.Serialisation;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.AudioAgent.Core
{
    public abstract class PlaylistProviderBase
    {
        private readonly IHistory _history;

        /// <summary>
        /// When false, CheckCacheForTrackIfOfflineAsync keeps only cache hits and nulls sources and
        /// artwork that have no cached copy.
        /// </summary>
        public abstract bool RequiresNetworkConnection
        {
            get;
        }

        /// <summary>
        /// Localisation Data
        /// </summary>
        [Inject]
        public IApplicationCulture ApplicationCulture { get; set; }

        [Inject]
        public IBackgroundAuthorisationProvider BackgroundAuthorisationProvider
        {
            protected get;
            set;
        }

        [Inject]
        public IDispatcher BackgroundDispatcher
        {
            protected get;
            set;
        }

        [Inject]
        public IMusicClientLogger ClientLogger
        {
            protected get;
            set;
        }

        [Inject]
        public IClientSharedSettingsProvider ClientSharedSettingsProvider { get; set; }
        
        [Inject]
        public IDeviceInfo DeviceInfo
        {
            get;
            set;
        }

        [Inject]
        public IPlayerEventsManager Events
        {
            protected get;
            set;
        }

        [Inject]
        public IGeoProvider GeoProvider { get; set; }

        [Inject]
        public Nokia.Music.Private.IMusicClientFactory MusicApiFactory
        {
            get;
            set;
        }
        [Inject]
        public ISerialiser Serialiser { get; set; }

        [Inject]
        public IStoreSettings StoreSettings
        {
            get;
            set;
        }

        [Inject]
        public IUserEventFactory UserEventFactory
        {
            protected get;
            set;
        }

        [Inject]
        public IUserLocationPermission UserLocationPermission { get; set; }

        [Inject]
        public IVersionModel VersionModel { get; set; }

        [Inject]
        public IMediaCache MediaCache { get; set; }

        protected PlaylistProviderBase(IHistory history)
        {
            _history = history;
        }

        # region Protected Properties

        /// <summary>
        /// Derived classes get the same history instance that LogUserEventAsync records into.
        /// </summary>
        protected IHistory History
        {
            get
            {
                return _history;
            }
        }

        #endregion // Protected Properties

        #region Public Methods

        /// <summary>
        /// A null result is allowed, and LogUserEventAsync then records nothing.
        /// </summary>
        public abstract Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true);

        /// <summary>
        /// The event is built with the default includePosition of true, and is recorded only after
        /// it has been created.
        /// </summary>
        public async Task LogUserEventAsync(IBackgroundAudioPlayer player, UserEventAction action)
        {
            var userEvent = await CreateUserEvent(player, action);
            if (userEvent != null)
            {
                await _history.Record(userEvent);
            }
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Rewrites the product's URIs in place, and only those already set, so a product without a
        /// high quality source never gains one from the cache. A hit replaces the URI with the
        /// relative cached one. On a miss the URI is kept, or nulled when onlyFromCache is true.
        /// For example, with onlyFromCache true and a cached high quality entry whose file is gone,
        /// ExistsAsync returns false and HighQualitySource becomes null.
        /// </summary>
        protected async Task CheckCacheForTrack(Product product, bool onlyFromCache)
        {
            if (product.HighQualitySource != null)
            {
                // The high quality source is looked up under High and the standard source
                // under Normal, the qualities the downloads store them under.
                var cacheItem = await this.MediaCache.Fetch(new TrackCacheItem(TimeSpan.Zero, null, product.Id, SoundQuality.High));
                if (cacheItem != null && cacheItem.CachedUri != null && await Serialiser.ExistsAsync(cacheItem.CachedUri))
                {
                    product.HighQualitySource = new Uri(cacheItem.CachedUri, UriKind.Relative);
                }
                else if (onlyFromCache)
                {
                    product.HighQualitySource = null;
                }
            }

            if (product.StandardSource != null)
            {
                var cacheItem = await this.MediaCache.Fetch(new TrackCacheItem(TimeSpan.Zero, null, product.Id, SoundQuality.Normal));
                if (cacheItem != null && cacheItem.CachedUri != null && await Serialiser.ExistsAsync(cacheItem.CachedUri))
                {
                    product.StandardSource = new Uri(cacheItem.CachedUri, UriKind.Relative);
                }
                else if (onlyFromCache)
                {
                    product.StandardSource = null;
                }
            }

            if (product.Thumb200Uri != null)
            {
                // Artwork is looked up by product id alone, and the cached URI is kept as relative
                // or absolute.
                var cacheItem = await this.MediaCache.Fetch(new PackshotImageCacheItem(TimeSpan.Zero, null, product.Id));
                if (cacheItem != null)
                {
                    product.Thumb200Uri = new Uri(cacheItem.CachedUri, UriKind.RelativeOrAbsolute);
                }
                else if (onlyFromCache)
                {
                    product.Thumb200Uri = null;
                }
            }
        }

        /// <summary>
        /// Here the cache-only behaviour follows RequiresNetworkConnection rather than an argument.
        /// </summary>
        protected async Task CheckCacheForTrackIfOfflineAsync(IRadioTrackData candidateTrack, bool shouldUseHq)
        {
            // With a network, a cache hit is preferred and the streaming URI is the fallback.
            // Offline, only the cache counts. For example, a miss with RequiresNetworkConnection
            // true keeps the streaming URI, while the same miss offline yields null.
            Func<Uri, Uri, Uri> getSource = (fromCache, streaming) =>
                RequiresNetworkConnection ?
                (fromCache ?? streaming) :
                fromCache;

            if (shouldUseHq)
            {
                var cachedHq = await this.GetTrackSourceUriFromCacheAsync(candidateTrack);
                candidateTrack.HighQualitySource = getSource(cachedHq, candidateTrack.HighQualitySource);
            }

            // The normal source is also resolved when high quality was wanted but came out null,
            // such as offline with no cached high quality copy. This leaves a normal quality
            // source to fall back on.
            if (!shouldUseHq || candidateTrack.HighQualitySource == null)
            {
                var cached = await GetTrackSourceUriFromCacheAsync(candidateTrack, SoundQuality.Normal);
                candidateTrack.Source = getSource(cached, candidateTrack.Source);
            }

            // Artwork is keyed by the track's EntityId. A miss clears it only when no network is
            // required, so online tracks keep their remote artwork.
            var cacheItem = await this.MediaCache.Fetch(new PackshotImageCacheItem(TimeSpan.Zero, null, candidateTrack.EntityId));
            if (cacheItem != null)
            {
                candidateTrack.Artwork = new Uri(cacheItem.CachedUri, UriKind.Relative);
            }
            else if (!this.RequiresNetworkConnection)
            {
                candidateTrack.Artwork = null;
            }
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Defaults to High, which is the key the cache uses for the HQ stream. Returns
        /// null on a miss or when no cached URI is recorded; file existence is not checked here.
        /// </summary>
        private async Task<Uri> GetTrackSourceUriFromCacheAsync(IRadioTrackData candidateTrack, SoundQuality quality = SoundQuality.High)
        {
            // Unlike CheckCacheForTrack, this path trusts the recorded URI without calling
            // Serialiser.ExistsAsync.
            var cacheItem = await this.MediaCache.Fetch(new TrackCacheItem(TimeSpan.Zero, null, candidateTrack.EntityId, quality));
            return cacheItem != null && cacheItem.CachedUri != null ? new Uri(cacheItem.CachedUri, UriKind.Relative) : null;
        }

        #endregion // Private Methods
    }
}
