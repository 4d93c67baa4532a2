namespace Nokia.Service.Media.Types.Store
{
    /// <summary>
    /// What a search string is matched against.
    /// </summary>
    public enum SearchMode
    {
        /// <summary>Free text over all fields.</summary>
        Everywhere = 0,
        Artist,
        Album,
        Song,
        Genre,
    }
}
