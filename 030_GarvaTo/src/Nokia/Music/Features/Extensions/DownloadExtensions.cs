/*
 * Classifies download statuses for single downloads and for offline mixes. IsFinished is true for
 * Complete, Expired and the four failure statuses. IsFailed is true only for TemporaryFail,
 * PermanentFail, DiskFullFail and LimitedNetwork. So Complete and Expired count as finished but
 * not failed, and any other status, such as Pending, is neither.
 */
using Nokia.Music.Features.Types.Radio;

namespace Nokia.Music.Features.Extensions
{
    public static class DownloadExtensions
    {
        /// <summary>
        /// Uses the same six statuses as the OfflineMix overload; adding a status to only one of
        /// the two lists would classify a mix and its downloads differently.
        /// </summary>
        public static bool IsFinished(this Download.IDownload download)
        {
            switch (download.DownloadStatus)
            {
                case (Download.DownloadStatus.Complete):
                case (Download.DownloadStatus.Expired):
                case (Download.DownloadStatus.TemporaryFail):
                case (Download.DownloadStatus.PermanentFail):
                case (Download.DownloadStatus.DiskFullFail):
                case (Download.DownloadStatus.LimitedNetwork):
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the same four statuses as the OfflineMix overload and as the cases
        /// OfflineMixExtensions accepts, so a true result means ToErrorTitle, ToErrorBody and
        /// ToNavigationSubPage will not throw for this status.
        /// </summary>
        public static bool IsFailed(this Download.IDownload download)
        {
            switch (download.DownloadStatus)
            {
                case (Download.DownloadStatus.TemporaryFail):
                case (Download.DownloadStatus.PermanentFail):
                case (Download.DownloadStatus.DiskFullFail):
                case (Download.DownloadStatus.LimitedNetwork):
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsFailed(this OfflineMix offlineMix)
        {
            switch (offlineMix.DownloadStatus)
            {
                case (Download.DownloadStatus.TemporaryFail):
                case (Download.DownloadStatus.PermanentFail):
                case (Download.DownloadStatus.DiskFullFail):
                case (Download.DownloadStatus.LimitedNetwork):
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsFinished(this OfflineMix offlineMix)
        {
            switch (offlineMix.DownloadStatus)
            {
                case (Download.DownloadStatus.Complete):
                case (Download.DownloadStatus.Expired):
                case (Download.DownloadStatus.TemporaryFail):
                case (Download.DownloadStatus.PermanentFail):
                case (Download.DownloadStatus.DiskFullFail):
                case (Download.DownloadStatus.LimitedNetwork):
                    return true;
                default:
                    return false;
            }
        }
    }
}
