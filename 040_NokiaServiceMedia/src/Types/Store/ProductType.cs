namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// The kind of store product a page or preview deals with.
    /// </summary>
    public enum ProductType
    {
        Track,
        Album,
        Song,
        StoreSong,
        StoreAlbum
    }
}
