namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// Indicates an artist Favourite type status
    /// </summary>
    public enum FavouriteType
    {
        NoFavourite, // Artist is not a Favourite
        UserFavourite, // Manual Favourite
        AutoFavourite, // Auto Favourite
        /// <summary>
        /// The artist was not found in the catalogue before being added.
        /// </summary>
        EntityNotFound // Can't find artist in the catalogue (pre-add)
    }
}
