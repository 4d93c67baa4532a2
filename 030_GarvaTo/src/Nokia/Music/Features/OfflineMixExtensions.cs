/*
 * Maps a failed download status to the localized title and body of an error message, and to the
 * navigation sub-page that reports the error. Each method accepts only TemporaryFail,
 * PermanentFail, DiskFullFail and LimitedNetwork, the same set IsFailed checks. Any other value
 * throws NotSupportedException with the status in its message, so checking IsFailed first avoids
 * the exception.
 */
using System;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Strings;

namespace Nokia.Music.Features
{
    public static class OfflineMixExtensions
    {
        public static string ToErrorTitle(this DownloadStatus status)
        {
            switch (status)
            {
                case (DownloadStatus.PermanentFail):
                    return Translation.C_DownloadStateFailed;
                // TemporaryFail and LimitedNetwork share one title and one body; only
                // ToNavigationSubPage tells them apart.
                case (DownloadStatus.TemporaryFail):
                    return Translation.C_DownloadStateConnectionError;
                case (DownloadStatus.DiskFullFail):
                    return Translation.C_DiskFullErrorTitle;
                case (DownloadStatus.LimitedNetwork):
                    return Translation.C_DownloadStateConnectionError;
                default:
                    // Complete, Pending, Expired, Downloading and other statuses that are not
                    // failures end here.
                    throw new NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }

        public static string ToErrorBody(this DownloadStatus status)
        {
            switch (status)
            {
                case (DownloadStatus.PermanentFail):
                    return Translation.C_DownloadErrorMixFailedBody;
                case (DownloadStatus.TemporaryFail):
                    return Translation.C_NetworkIssueErrorText;
                case (DownloadStatus.DiskFullFail):
                    return Translation.C_OfflineDiskFullErrorBody;
                case (DownloadStatus.LimitedNetwork):
                    return Translation.C_NetworkIssueErrorText;
                default:
                    throw new NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }

        public static NavigationSubPage ToNavigationSubPage(this DownloadStatus status)
        {
            switch (status)
            {
                // TemporaryFail is reported on the same sub-page as PermanentFail, not on the
                // network-issue page with LimitedNetwork.
                case (DownloadStatus.TemporaryFail):
                case (DownloadStatus.PermanentFail):
                    return NavigationSubPage.Downloaderrormixfailed;
                case (DownloadStatus.DiskFullFail):
                    return NavigationSubPage.Downloaderrordiskfull;
                case (DownloadStatus.LimitedNetwork):
                    return NavigationSubPage.Networkissueerror;
                default:
                    throw new NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }
    }
}
