/*
 * Treats two products as equal when their StationTrackIndex values match, and hashes that same
 * index so set and dictionary lookups agree.
 */
using System.Collections.Generic;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Playlists
{
    class MixTrackComparer : IEqualityComparer<Product>
    {
        public bool Equals(Product x, Product y)
        {
            return x.StationTrackIndex == y.StationTrackIndex;
        }

        public int GetHashCode(Product obj)
        {
            return obj.StationTrackIndex.GetHashCode();
        }
    }
}
