namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// None means no failure; the other values name where an add or remove failed.
    /// </summary>
    public enum FavouriteFailurePointEnum
    {
        None,
        Catalogue, // Catalogue request failure
        Service, // Taste Graph Service Failure
        Storage, // Failure to store favourite locally
        Other, // An exception occurred
        LimitedInternet // No connection or limited connectivity
    }
}
