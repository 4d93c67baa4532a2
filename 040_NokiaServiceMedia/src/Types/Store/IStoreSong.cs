namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// A song of the store.
    /// </summary>
    public interface IStoreSong : IStoreDownloadableItem
    {
        /// <summary>
        /// Gets or sets the id of the album the song is taken from.
        /// </summary>
        string TakenFromId { get; set; }

        /// <summary>
        /// Gets or sets the name of the album the song is taken from.
        /// </summary>
        string TakenFrom { get; set; }

        /// <summary>
        /// Gets or sets the song's position on its album.
        /// </summary>
        int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the length in seconds.
        /// </summary>
        int Duration { get; set; }
    }
}
