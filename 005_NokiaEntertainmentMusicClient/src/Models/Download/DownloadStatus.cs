namespace Nokia.Entertainment.Music.Client.Models.Download
{
    /// <summary>
    /// Where a download stands. The order is the order downloads are listed in (active first).
    /// </summary>
    public enum DownloadStatus
    {
        InProgress,
        Pending,
        TemporaryFail,
        PermanentFail,
        Complete
    }
}
