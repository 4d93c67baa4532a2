namespace Nokia.Music.Features.Favourites
{
    using System;

    /// <summary>
    /// Contains information about a FavouriteBatchFailure event.
    /// </summary>
    public class FavouriteBatchFailureEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FavouriteBatchFailureEventArgs class.
        /// </summary>
        /// <param name="failurePoint">The failure point.</param>
        public FavouriteBatchFailureEventArgs(FavouriteFailurePointEnum failurePoint)
        {
            // Set once here and read-only afterwards, so every handler of one event sees the same
            // failure point.
            this.FailurePoint = failurePoint;
        }

        /// <summary>
        /// Gets the failure point associated with the failure.
        /// </summary>
        public FavouriteFailurePointEnum FailurePoint { get; private set; }
    }
}
