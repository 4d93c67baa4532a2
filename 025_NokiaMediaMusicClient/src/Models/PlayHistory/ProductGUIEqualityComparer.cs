using System;
using System.Collections.Generic;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    /// <summary>
    /// A class that compares the products between each other.
    /// </summary>
    public class ProductGUIEqualityComparer : IEqualityComparer<UserEvent>
    {
        /// <summary>
        /// Implements the Nokia.Music.Types.UserEvent.Equals, but compares the products only.
        /// </summary>
        /// <param name="x">The first item to compare.</param>
        /// <param name="y">The second item to compare.</param>
        /// <returns>True if they are equal, else false.</returns>
        public bool Equals(UserEvent x, UserEvent y)
        {
            // Equality is decided by the hash alone, so two events whose product hashes collide
            // count as equal.
            return this.GetHashCode(x) == this.GetHashCode(y);
        }

        /// <summary>
        /// Implements the Nokia.Music.Types.UserEvent.GetHashCode, but compares the products only.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// The hashcode of the Id and name of the userevent's product combined.
        /// </returns>
        public int GetHashCode(UserEvent obj)
        {
            // A null Id or Name hashes the same as an empty one. Because XOR is symmetric,
            // swapping Id and Name gives the same hash, and so does Id equal to Name when both are
            // the same string. A null obj or Product throws.
            return ((obj.Product.Id ?? string.Empty).GetHashCode() ^ (obj.Product.Name ?? string.Empty).GetHashCode());
        }
    }
}
