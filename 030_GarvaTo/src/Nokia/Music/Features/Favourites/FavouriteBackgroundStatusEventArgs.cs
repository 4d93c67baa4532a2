namespace Nokia.Music.Features.Favourites
{
    using System;

    /// <summary>
    /// Contains information about a favourite background status event.
    /// </summary>
    public class FavouriteBackgroundStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FavouriteBackgroundStatusEventArgs"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        public FavouriteBackgroundStatusEventArgs(FavouriteBackgroundUpdateStatusEnum status)
        {
            // The status is fixed at construction; handlers can read it but never change it.
            this.Status = status;
        }

        /// <summary>
        /// Gets the status associated with the event.
        /// </summary>
        public FavouriteBackgroundUpdateStatusEnum Status { get; private set; }
    }
}
