namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// An album (or single) of the store.
    /// </summary>
    public sealed class StoreAlbum : StoreDownloadableItem, IStoreAlbum
    {
        public int TrackCount { get; set; }

        /// <summary>
        /// An album is searched by its title and artist.
        /// </summary>
        public override SearchDefinition ToSearchDefinition()
        {
            return new SearchDefinition { Mode = SearchMode.Album, SearchString = Name, Artist = ArtistName };
        }
    }
}
