namespace Nokia.Music.Features.Favourites
{
    using System;

    /// <summary>
    /// Contains information about a FavouriteSuccess event.
    /// </summary>
    public class FavouriteSuccessEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FavouriteSuccessEventArgs class.
        /// </summary>
        /// <param name="cacheItem">The cache item.</param>
        public FavouriteSuccessEventArgs(FavouriteArtistCacheItem cacheItem)
        {
            // Not checked for null; the updater's success handler dereferences this item straight
            // away.
            this.CacheItem = cacheItem;
        }

        /// <summary>
        /// Gets the item associated with the success.
        /// </summary>
        public FavouriteArtistCacheItem CacheItem { get; private set; }
    }
}
