/*
 * A thumbnail cache key made of the comparable names plus a mode and a requested size, with
 * equality against other keys.
 */
using System;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Thumbnail
{
    public interface IThumbnailCacheKey : IEquatable<IThumbnailCacheKey>, IMyMusicComparable
    {
        ThumbnailCacheMode Mode { get; }

        uint RequestedSize { get; }
    }
}
