namespace Nokia.Music.Types
{
    /// <summary>
    /// The result counts a search event reports (UserEvent.ResultCounts).
    /// </summary>
    public enum UserEventCount
    {
        SearchArtistCount,
        SearchTrackCount,
        SearchAlbumCount
    }
}
