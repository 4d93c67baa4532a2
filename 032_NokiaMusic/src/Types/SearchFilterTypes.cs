namespace Nokia.Music.Types
{
    public enum OrderBy
    {
        /// <summary>
        /// Relevance and Ascend are both 0, the defaults when nothing is set.
        /// </summary>
        Relevance = 0,
        Name = 1,
        ReleaseDate = 2
    }

    public enum SortOrder
    {
        Ascend = 0,
        Descend = 1
    }
}
