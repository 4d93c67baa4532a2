using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using Nokia.Music.Features.Platform;

namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// A live list of favourites; it raises change notifications so bound views update.
    /// </summary>
    public interface IFavouriteArtistsCache : IList<FavouriteArtistCacheItem>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Triggered on a favourite failing to be added
        /// </summary>
        event EventHandler<FavouriteFailureEventArgs> AdditionFailure;

        /// <summary>
        /// Trigered on a batch operation has completed
        /// </summary>
        event EventHandler<FavouriteBatchOutcomeEventArgs> BatchOutcome;

        /// <summary>
        /// Triggered on a favourite being added
        /// </summary>
        event EventHandler<FavouriteSuccessEventArgs> AdditionSuccess;

        /// <summary>
        /// Gets a value indicating whether this <see cref="IFavouriteArtistsCache" /> is initalized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if initalized; otherwise, <c>false</c>.
        /// </value>
        bool IsInitalized { get; }

        /// <summary>
        /// Gets the status of the background update.
        /// </summary>
        /// <value>
        /// The background updating.
        /// </value>
        FavouriteBackgroundUpdateStatusEnum BackgroundUpdating { get; }

        /// <summary>
        /// Gets or sets the cache refresh period.
        /// </summary>
        /// <value>
        /// The cache refresh period.
        /// </value>
        TimeSpan CacheRefreshPeriod { get; set; }

        /// <summary>
        /// Adds the by artist id.
        /// </summary>
        /// <param name="artistId">The artist id.</param>
        void AddByArtistId(string artistId);

        /// <summary>
        /// Adds the by artist name.
        /// </summary>
        /// <param name="artistName">Name of the artist.</param>
        void AddByArtistName(string artistName);

        /// <summary>
        /// Triggered on a favourite failing to be removed.
        /// </summary>
        event EventHandler<FavouriteFailureEventArgs> RemovalFailure;
        /// <summary>
        /// Counterpart to RemovalFailure, raised when a removal succeeds.
        /// </summary>
        event EventHandler<FavouriteSuccessEventArgs> RemovalSuccess;

        /// <summary>
        /// Raised as BackgroundUpdating moves between None, Updating and Finished.
        /// </summary>
        event EventHandler<FavouriteBackgroundStatusEventArgs> BackgroundStatusChange;

        /// <summary>
        /// Batches the add by artist id async.
        /// </summary>
        /// <param name="artistIds">The artist ids.</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        Task BatchAddByArtistIdAsync(List<string> artistIds, IUserId user);

        /// <summary>
        /// Loads the cache for the given user and must complete before the list is relied upon.
        /// </summary>
        Task Initialize(IUserId user);
    }
}
