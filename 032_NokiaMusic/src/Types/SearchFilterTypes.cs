namespace Nokia.Music.Types
{
    public enum OrderBy
    {
        /// <summary>
        /// Relevance and Ascend are both 0, the defaults when nothing is set.
        /// </summary>
        Relevance = 0,
        Name = 1,
        ReleaseDate = 2,
        // Members the callers name that this enum lacked, added after the existing ones.
        Relevant = Relevance,
        Popularity = 3,
        Default = 4
    }

    public enum SortOrder
    {
        Ascend = 0,
        Descend = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        Descending = Descend
    }
}
