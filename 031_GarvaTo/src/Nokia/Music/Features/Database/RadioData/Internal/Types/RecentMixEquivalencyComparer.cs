using System.Collections.Generic;

namespace Nokia.Music.Features.Database.RadioData.Internal.Types
{
    /// <summary>
    /// Compares <see cref="RecentMix"/> based on their <see cref="RecentMix.StationId"/> and <see cref="RecentMix.IsOffline"/>.
    /// </summary>
    internal class RecentMixEquivalencyComparer : IEqualityComparer<RecentMix>
    {
        #region Implementation of IEqualityComparer<in RecentMix>
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object of type <paramref name="x"/> to compare.</param>
        /// <param name="y">The second object of type <paramref name="y"/> to compare.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public bool Equals(RecentMix x, RecentMix y)
        {
            // StationId is compared with ordinal string equality, so two null ids count as equal.
            // The same station counts as a different mix when one copy is offline and the other is
            // not.
            return x.StationId == y.StationId && x.IsOffline == y.IsOffline;
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object.</returns>
        /// <exception cref="T:System.ArgumentNullException">The type of <paramref name="obj"/> is a reference type and <paramref name="obj"/> is null.</exception>
        public int GetHashCode(RecentMix obj)
        {
            // The hash leaves IsOffline out, so entries that differ only in IsOffline land in the
            // same bucket, which is allowed. A null StationId throws here.
            return obj.StationId.GetHashCode();
        }
        #endregion
    }
}
