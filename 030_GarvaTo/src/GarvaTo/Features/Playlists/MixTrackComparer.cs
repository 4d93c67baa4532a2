/*
 * Treats two products as equal whenever their StationTrackIndex values match and hashes that index
 * alone, so hash-based lookups and Distinct collapse products that share a station position.
 */
namespace GarvaTo.Features.Playlists
{
    using System.Collections.Generic;
    using Nokia.Music.Types;

    internal class MixTrackComparer : IEqualityComparer<Product>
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
