namespace Nokia.Entertainment.Music.Client.Models.Download
{
    internal static class DownloadStatusExtensions
    {
        /// <summary>
        /// Waiting or running.
        /// </summary>
        public static bool IsActive(this DownloadStatus status)
        {
            return status == DownloadStatus.Pending || status == DownloadStatus.InProgress;
        }

        /// <summary>
        /// Failed, whether it may be retried or not.
        /// </summary>
        public static bool IsFailure(this DownloadStatus status)
        {
            return status == DownloadStatus.TemporaryFail || status == DownloadStatus.PermanentFail;
        }
    }
}
