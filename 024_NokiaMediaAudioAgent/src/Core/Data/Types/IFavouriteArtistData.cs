namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    public interface IFavouriteArtistData
    {
        /// <summary>
        /// The service id of the artist, as opposed to the local row Id.
        /// </summary>
        string ArtistId { get;}

        string ArtistName { get; }

        /// <summary>
        /// The local storage key of the row.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Returns true if the artist has been added to Favourites automatically.
        /// </summary>
        bool IsAutoFavourite { get;}

        /// <summary>
        /// Thumbnail URI kept as a string.
        /// </summary>
        string Thumb100Uri { get; }

        /// <summary>
        /// Favourites are kept per user; see GetAllCachedFavourites.
        /// </summary>
        string UserId { get; }
    }
}
