namespace Nokia.Music.Features.Favourites
{
    using System;

    /// <summary>
    /// Contains information about a FavouriteFailure event.
    /// </summary>
    public class FavouriteFailureEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FavouriteFailureEventArgs class.
        /// </summary>
        /// <param name="cacheItem">The cache item.</param>
        /// <param name="failurePoint">The failure point.</param>
        public FavouriteFailureEventArgs(FavouriteArtistCacheItem cacheItem, FavouriteFailurePointEnum failurePoint)
        {
            // The item is stored without a null check, yet the updater's failure handler reads its
            // name and id unguarded.
            this.CacheItem = cacheItem;
            this.FailurePoint = failurePoint;
        }

        /// <summary>
        /// Gets the item associated with the failure.
        /// </summary>
        public FavouriteArtistCacheItem CacheItem { get; private set; }

        /// <summary>
        /// Gets the failure point encountered when the favourite operation attempted.
        /// </summary>
        public FavouriteFailurePointEnum FailurePoint { get; private set; }
    }
}
