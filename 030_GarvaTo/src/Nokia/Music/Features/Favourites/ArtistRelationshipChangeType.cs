namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// Indicates the change that has been made to a user's personlaisation
    /// </summary>
    public enum ArtistRelationshipChangeType
    {
        None,
        FavouriteAdded,
        FavouriteRemoved,
        /// <summary>
        /// An automatic favourite was removed, as distinct from the user removing a favourite they
        /// chose.
        /// </summary>
        AutoFavouriteRemoved
    }
}
