/*
 * Supplies thumbnail streams for artists, genres and albums, and caches the pending task for each
 * key in a size-bounded least-recently-used cache guarded by a reader-writer lock. On a cache
 * miss, GetThumbnailFromCacheAsync starts GetThumbnail, which picks a source by the key's mode.
 * Artist and genre images are downloaded over HTTP and copied into an in-memory stream. Album art
 * is read from the local file whose path the music database records. The injected providers and
 * data context must be set before the first miss that needs them.
 */
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;
using Nokia.Music.Features.Platform;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
	internal sealed class ThumbnailProvider : IThumbnailProvider
	{
		private readonly HttpClient _httpClient;
		/// <summary>
		/// Storing the Task rather than the finished stream lets later callers for a key share a
		/// fetch that is still running; the constructor caps it at 5000 entries.
		/// </summary>
		private readonly LeastRecentlyUsedCache<IThumbnailCacheKey, Task<IRandomAccessStream>> _thumbnailCache;
		private readonly ReaderWriterLockSlim _cacheLock;

        /// <summary>
        /// Initializes a new instance of <see cref="ThumbnailProvider"/>.
        /// </summary>
        public ThumbnailProvider() 
        {
            _cacheLock = new ReaderWriterLockSlim();
            _thumbnailCache = new LeastRecentlyUsedCache<IThumbnailCacheKey, Task<IRandomAccessStream>>(5000);
            _httpClient = new HttpClient();
        }

		/// <summary>
		/// Instance of an <see cref="IArtistImageProvider"/>.
		/// Use this to get any artist details.
		/// </summary>
		[Inject]
		public IArtistImageProvider ArtistImageProvider
		{
			private get;
			set;
		}

		[Inject]
		public IGenreImageProvider GenreImageProvider
		{
			private get;
			set;
		}

        /// <summary>
        /// Instance of a <see cref="IMyMusicDataContext"/>.
        /// Use this to access the my music database.
        /// </summary>
        [Inject]
        public IMyMusicDataContext MyMusicDataContext
        {
            private get;
            set;
        }

        /// <summary>
        /// Dispatcher wrapper.
        /// Use this to invoke the dispatch the dependancy object updates to the UI thread.
        /// </summary>
        [Inject]
        public IDispatcher Dispatcher
        {
            private get;
            set;
        }

        /// <summary>
        /// Gets a thumbnail
        /// </summary>
        /// <param name="thumbnailKey">The criteria for the thumbnail</param>
        /// <returns>The thumbnail</returns>
        public Task<IRandomAccessStream> GetThumbnailFromCacheAsync(IThumbnailCacheKey thumbnailKey) 
        {
            try
            {
                _cacheLock.EnterReadLock();
                if(_thumbnailCache.Contains(thumbnailKey))
                {
                    // Returning from inside the try still runs the finally, so the read lock is
                    // released on a hit.
                    return _thumbnailCache[thumbnailKey];
                }
            }
            finally
            {
                _cacheLock.ExitReadLock();
            }

            // The fetch starts outside any lock, so two callers that miss together can each start
            // one. The re-check below keeps only the first task in the cache, but each caller
            // still returns the task it started.
            var task = GetThumbnail(thumbnailKey);
			try
			{
				// The upgradeable read lock allows the re-check and then entry into the write lock
				// without releasing in between.
				_cacheLock.EnterUpgradeableReadLock();
				if(!_thumbnailCache.Contains(thumbnailKey))
				{
					try
					{
						_cacheLock.EnterWriteLock();
						_thumbnailCache.Add(thumbnailKey, task);
					}
					finally
					{
						_cacheLock.ExitWriteLock();
					}
				}
			}
			finally
			{
				_cacheLock.ExitUpgradeableReadLock();
			}

            return task;
        }

		private async Task<IRandomAccessStream> GetThumbnail(IThumbnailCacheKey thumbnailKey)
		{
			IRandomAccessStream stream;
			switch(thumbnailKey.Mode)
			{
				case ThumbnailCacheMode.Artist:
					stream = await GetArtistThumbnailFromService(thumbnailKey);
					break;
				case ThumbnailCacheMode.Genre:
					stream = await GetGenreThumbnailFromService(thumbnailKey);
					break;
				case ThumbnailCacheMode.Album:
					stream = await GetAlbumThumbnailFromFile(thumbnailKey);
					break;
				default:
					// Because the method is async, this faults the returned task instead of
					// throwing to the caller, and that faulted task is cached like any other.
					throw new InvalidOperationException("Unknown ThumbnailCacheMode");
			}

			return stream;
		}

		private static async Task<IRandomAccessStream> ConvertTo(byte[] imageBytes)
		{
			var randomAccessStream = new InMemoryRandomAccessStream();
			Stream stream = randomAccessStream.AsStream();

			await stream.WriteAsync(imageBytes, 0, imageBytes.Length);
			await stream.FlushAsync();
			// Rewinds to position 0 so readers start at the first image byte rather than at the
			// end of what was written.
			randomAccessStream.Seek(0);
			return randomAccessStream;
		}

		private async Task<IRandomAccessStream> GetGenreThumbnailFromService(IThumbnailCacheKey thumbnailKey)
		{
			var uri = GenreImageProvider.GetFullSizedGenreImageUri(thumbnailKey.Genre);
			return await GetUrlAsync(uri).ConfigureAwait(false);
		}

		private async Task<IRandomAccessStream> GetUrlAsync(Uri uri)
		{
			try
			{
				// ResponseContentRead makes the call wait until the whole body is buffered, so
				// reading the bytes afterwards needs no further network wait.
				using(var response = await _httpClient.GetAsync(uri, HttpCompletionOption.ResponseContentRead))
				{
					if(response.IsSuccessStatusCode)
					{
						var imageBytes = await response.Content.ReadAsByteArrayAsync();
						return await ConvertTo(imageBytes);
					}
				}
			}
            // If the image could not be accessed
            catch (Exception)
            {
                // A failed request and a non-success status both end in null. The task completing
                // with null is cached, so the key is not refetched until it is evicted.
                return null;
            }

			return null;
		}

		private async Task<IRandomAccessStream> GetArtistThumbnailFromService(IThumbnailCacheKey thumbnailKey)
		{
			var uri = await ArtistImageProvider.GetArtistImageUrl(thumbnailKey.Artist);
			return await GetUrlAsync(uri).ConfigureAwait(false);
		}

		private async Task<IRandomAccessStream> GetAlbumThumbnailFromFile(IThumbnailCacheKey thumbnailKey)
		{
			StorageItemThumbnail thumbnail = null;
			var path = await MyMusicDataContext
						 .GetThumbnailPath(thumbnailKey.Artist, 
										   thumbnailKey.Album)
						 .ConfigureAwait(false);

			StorageFile file = null;
			if(!string.IsNullOrEmpty(path))
			{
                try 
                {
				    file = await StorageFile.GetFileFromPathAsync(path);
                }
                catch(Exception e) 
                {
                    // An unopenable file is only logged. It is then treated as having no thumbnail
                    // and falls through to being marked unavailable.
                    Logger.Debug(this, "Failed to open file '{0}' for ThumbnailProvider : '{1}'", path, e.Message);
                }
			}

			if(file != null)
			{
				thumbnail = await file.GetThumbnailAsync(ThumbnailMode.MusicView,
														 thumbnailKey.RequestedSize,
														 ThumbnailOptions.ResizeThumbnail);
				// A thumbnail of any type other than Image, such as an icon, counts as no
				// thumbnail.
				if(thumbnail != null && thumbnail.Type != ThumbnailType.Image)
				{
					thumbnail = null;
				}
			}

			// This runs only when the database gave a path. That covers an unopenable file and a
			// missing or non-image thumbnail; an empty path returns null without touching the
			// database.
			if(!string.IsNullOrEmpty(path) && thumbnail == null)
			{
				await MyMusicDataContext.SetThumbnailUnavailable(path);
			}

			return thumbnail;
		}
    }
}
