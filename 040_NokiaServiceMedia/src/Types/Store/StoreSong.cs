namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// A song of the store.
    /// </summary>
    public sealed class StoreSong : StoreDownloadableItem, IStoreSong
    {
        public string TakenFromId { get; set; }

        public string TakenFrom { get; set; }

        public int Sequence { get; set; }

        public int Duration { get; set; }

        /// <summary>
        /// A song is searched by its title, artist and album.
        /// </summary>
        public override SearchDefinition ToSearchDefinition()
        {
            return new SearchDefinition { Mode = SearchMode.Song, SearchString = Name, Artist = ArtistName, Album = TakenFrom };
        }
    }
}
