namespace Nokia.Music.Features.Favourites
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains information about the outcome of a batch of favourite updates.
    /// </summary>
    public class FavouriteBatchOutcomeEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FavouriteBatchOutcomeEventArgs"/> class.
        /// </summary>
        /// <param name="succeededCacheItems">The succeeded items.</param>
        /// <param name="failedCacheItems">The failed items.</param>
        /// <param name="failurePoint">The failure point.</param>
        public FavouriteBatchOutcomeEventArgs(IList<FavouriteArtistCacheItem> succeededCacheItems, IList<FavouriteArtistCacheItem> failedCacheItems, FavouriteFailurePointEnum failurePoint)
        {
            // The lists are stored as given, not copied, so later changes by the raiser show
            // through these properties. Null is not rejected for either list.
            this.SucceededCacheItems = succeededCacheItems;
            this.FailedCacheItems = failedCacheItems;
            // One failure point describes the whole batch rather than each failed item.
            this.FailurePoint = failurePoint;
        }

        /// <summary>
        /// Gets the failure point associated with the batch outcome.
        /// </summary>
        public FavouriteFailurePointEnum FailurePoint { get; private set; }

        /// <summary>
        /// Gets the list of favourite items that were updated as a result of the batch outcome.
        /// </summary>
        public IList<FavouriteArtistCacheItem> SucceededCacheItems { get; private set; }

        /// <summary>
        /// Gets the list of favourite items that failed to be updated.
        /// </summary>
        public IList<FavouriteArtistCacheItem> FailedCacheItems { get; private set; }
    }
}
