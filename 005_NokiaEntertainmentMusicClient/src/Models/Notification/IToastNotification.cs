/*
 * Raises toasts for track, playlist and download events; text lines and image sources are passed
 * as plain strings.
 */
namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal interface IToastNotification
    {
        /// <summary>
        /// Write-only: callers can set this flag but cannot read it back through the interface.
        /// </summary>
        bool BlockPlayToastNotification { set; }

        void TrackChanged(string textBodyLine1, string textBodyLine2, string imageSource);

        void LocalTrackChanged(string textBodyLine1, string textBodyLine2);

        void PlaylistChanged(string textBodyLine1, string imageSource);

        void DownloadStarted(string textBodyLine1, string imageSource);

        void DownloadComplete(string textBodyLine1, string imageSource);

        void StoreDownloadsFailures();

        void StoreDownloadsComplete();
    }
}
