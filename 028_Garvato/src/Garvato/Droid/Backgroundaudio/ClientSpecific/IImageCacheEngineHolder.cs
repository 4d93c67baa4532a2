/*
 * Exposes a shared Picasso instance used for image loading and caching.
 */
using Squareup.Picasso;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public interface IImageCacheEngineHolder
    {
        Picasso CacheEngine { get; }
    }
}
