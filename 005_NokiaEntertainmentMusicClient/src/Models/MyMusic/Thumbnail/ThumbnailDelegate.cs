/*
 * Callback shape that hands over a cache key together with its image stream.
 */
using Windows.Storage.Streams;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
    internal delegate void ThumbnailDelegate(IThumbnailCacheKey key, IRandomAccessStream image);
}
