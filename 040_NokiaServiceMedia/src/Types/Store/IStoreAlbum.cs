namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// An album (or single) of the store.
    /// </summary>
    public interface IStoreAlbum : IStoreDownloadableItem
    {
        int TrackCount { get; set; }
    }
}
