namespace Nokia.Media.AudioAgent.Core.Data
{
    using System.Collections.Generic;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Cached favourite artists, kept per user.
    /// </summary>
    public interface IFavouriteDataRepository
    {
        /// <summary>
        /// Returns only the entries stored for the given user id.
        /// </summary>
        IList<IFavouriteArtistData> GetAllCachedFavourites(string userId);

        /// <summary>
        /// The boolean result reports whether the write succeeded rather than throwing.
        /// </summary>
        bool Insert(IFavouriteArtistData favouriteArtistsCache);

        /// <summary>
        /// Batch form of Insert; the single result covers the whole batch.
        /// </summary>
        bool InsertBatch(IEnumerable<IFavouriteArtistData> favouriteArtistsCacheList);

        /// <summary>
        /// Removes the specified artist from favourites store.
        /// </summary>
        /// <param name="favouriteArtistsCache">The favourite artist to remove.</param>
        /// <returns>true if the delete operation has succeesfull, else false</returns>
        bool Remove(IFavouriteArtistData favouriteArtistsCache);

        /// <summary>
        /// Batch form of Remove; the single result covers the whole batch.
        /// </summary>
        bool RemoveBatch(IEnumerable<IFavouriteArtistData> favouriteArtistsCacheList);
    }
}
