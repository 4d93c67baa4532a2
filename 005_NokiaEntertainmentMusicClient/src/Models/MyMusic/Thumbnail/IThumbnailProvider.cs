/*
 * Returns a cached thumbnail for a key as a random-access stream, asynchronously.
 */
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
    internal interface IThumbnailProvider
    {
        Task<IRandomAccessStream> GetThumbnailFromCacheAsync(IThumbnailCacheKey thumbnailKey);
    }
}
