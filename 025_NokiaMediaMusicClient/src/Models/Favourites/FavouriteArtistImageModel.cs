/*
 * Keeps one favourite-artist panorama image, chosen at random from artist images in a media cache,
 * and raises ArtistImageSet when it changes. A cache of favourite artists feeds this: when its
 * collection changes, a background task fills free image-cache slots, up to ten, with images of
 * randomly ordered artists, cleans the cache up, and picks an image if none is set. Picking an
 * image calls the freshen step first, then keeps only cached items of exactly 1280x960. The
 * injected network, media-cache and client-factory properties must be set before either path runs.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Caching;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Private;
using Nokia.Utilities.Network;

namespace Nokia.Media.MusicClient.Models.Favourites
{
    public class FavouriteArtistImageModel : PropertyChangedRaisingBase, IFavouriteArtistImageModel
    {
        public const int PanoHeight = 960;
        public const int PanoWidth = 1280;
        private const int CacheAgeDays = 30;
        private const int MaxCacheImages = 10;
        private readonly IFeatureInjection _featureInjection;
        private Uri _artistImage;
        private IFavouriteArtistsCache _artistsCache;
        /// <summary>
        /// Makes a FreshenCache call return at once while another run is in progress.
        /// </summary>
        private bool _fresheningCache;

        public FavouriteArtistImageModel(IFeatureInjection featureInjection)
        {
            _featureInjection = featureInjection;
            _artistsCache = _featureInjection.CreateFavouriteArtistsCache();
            // The factory may return null, so the change handler is only attached to a real cache.
            if (_artistsCache != null)
            {
                _artistsCache.CollectionChanged += ArtistsCacheOnAdditionSuccess;
            }
        }

        public event EventHandler<Uri> ArtistImageSet;

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

        [Inject]
        public IMediaCache MediaCache { get; set; }

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        public Uri ArtistImage
        {
            get { return _artistImage; }
            private set
            {
                // SetProperty reports whether the value changed, so the event is raised only for a
                // different URI.
                if (SetProperty(ref _artistImage, value))
                {
                    var handler = ArtistImageSet;
                    if (handler != null)
                    {
                        handler(this, ArtistImage);
                    }
                }
            }
        }

        public async Task GenerateFavouriteArtistImage()
        {
            await SetRandomImageFromImageList();
        }

        private async Task AddNewArtistToCache(int spaceRemaining)
        {
            var rnd = new Random();
            // Ordering by a random key shuffles the artists, and only artists with a thumbnail URI
            // are tried.
            var totalCache = _artistsCache
                .Where(x => x.Thumb100Uri != null)
                .OrderBy(x => rnd.Next())
                .ToArray();

            // Counts down the free slots; only successful adds decrement it. With 3 free slots and
            // some failed downloads, the loop keeps trying further artists until three succeed or
            // the list runs out.
            var totalAdded = spaceRemaining;
            foreach (var favCacheArtist in totalCache)
            {
                if (totalAdded == 0)
                {
                    break;
                }
                var result = await SaveArtistImageToCache(favCacheArtist);
                if (result)
                {
                    totalAdded--;
                }
            }

            // Ten free slots means the image cache was empty, so an image is picked once it is
            // filled. That pick's own freshen call returns at once because the flag is still set.
            if (spaceRemaining == MaxCacheImages)
            {
                await SetRandomImageFromImageList();
            }
        }

        /// <summary>
        /// Runs on the thread pool so downloads happen off the raising thread.
        /// </summary>
        private async void ArtistsCacheOnAdditionSuccess(object sender = null, EventArgs args = null)
        {
            await Task.Run(async () =>
            {
                await FreshenCache();
                if (ArtistImage == null)
                {
                    await SetRandomImageFromImageList();
                }
            });
        }

        private async Task FreshenCache()
        {
            if (!_fresheningCache)
            {
                _fresheningCache = true;

                if (DeviceNetworkInformation.IsNetworkAvailable)
                {
                    if (_artistsCache.Count == 0)
                    {
                        // The replacement cache has no change handler attached.
                        _artistsCache = _featureInjection.CreateFavouriteArtistsCache();
                    }

                    IList<CacheItemBase> imageCacheItems = await MediaCache.ItemsOfType(ItemCacheType.ArtistImage);
                    // For example, four cached images leave six slots to fill.
                    var availableSpace = MaxCacheImages - imageCacheItems.Count();

                    await AddNewArtistToCache(availableSpace);

                    await MediaCache.CleanUp<ArtistImageCacheItem>(ItemCacheType.ArtistImage);
                }

                _fresheningCache = false;
            }
        }

        private async Task<Uri[]> GetCachedImages()
        {
            await FreshenCache();
            IList<CacheItemBase> imageCacheItems = await MediaCache.ItemsOfType(ItemCacheType.ArtistImage);
            var imageUris =
                imageCacheItems.OfType<ArtistImageCacheItem>()
                               .Where(i => i.Height == PanoHeight && i.Width == PanoWidth)
                               .Select(i => new Uri(i.CachedUri, UriKind.RelativeOrAbsolute))
                               .ToArray();
            return imageUris;
        }

        private async Task<bool> SaveArtistImageToCache(FavouriteArtistCacheItem favCacheArtist)
        {
            // An artist that is null or has no id counts as a failure and makes no request.
            if (favCacheArtist != null && !string.IsNullOrEmpty(favCacheArtist.Id))
            {
                IMusicClient musicClient = MusicClientFactory.Create();
                // A WebException from the download is caught, and the method then returns false.
                try
                {
                    var addResult = await MediaCache.Add(ArtistImageCacheItem.Create(
                        TimeSpan.FromDays(CacheAgeDays),
                        musicClient,
                        favCacheArtist.Id,
                        favCacheArtist.Name,
                        PanoWidth,
                        PanoHeight));
                    // Any add result other than Added, such as an existing entry, counts as not
                    // added.
                    return addResult == AddResult.Added;
                }
                catch (WebException)
                {
                }
            }
            return false;
        }

        private async Task SetRandomImageFromImageList()
        {
            var uris = await GetCachedImages();
            // Never replaces an image that is already set, and leaves it unset when nothing
            // matches the panorama size.
            if (ArtistImage == null && uris.AnySafe())
            {
                ArtistImage = uris.Random();
            }
        }
    }
}
