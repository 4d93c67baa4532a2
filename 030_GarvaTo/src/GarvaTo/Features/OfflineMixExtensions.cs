/*
 * Maps a failed download status to the translated error title, the error body and the navigation
 * subpage used to report it. Each method handles exactly the same four failure statuses and throws
 * for any other value.
 */
using GarvaTo.Features.Download;
using GarvaTo.Features.UserHistory.Schema;
using System;

namespace GarvaTo.Features
{
    public static class OfflineMixExtensions
    {
        public static string ToErrorTitle(this DownloadStatus status)
        {
            switch (status)
            {
                case DownloadStatus.PermanentFail: return Strings.Translation.C_DownloadStateFailed;
                case DownloadStatus.TemporaryFail: return Strings.Translation.C_DownloadStateConnectionError;
                case DownloadStatus.DiskFullFail: return Strings.Translation.C_DiskFullErrorTitle;
                // A limited network shares its title and body text with a temporary failure, but
                // it leads to a different subpage.
                case DownloadStatus.LimitedNetwork: return Strings.Translation.C_DownloadStateConnectionError;
                // Any status outside the four failures, such as a completed download, raises
                // NotSupportedException, so callers must check that the download actually failed
                // first.
                default: throw new NotSupportedException($"Status {status} is not supported");
            }
        }

        public static string ToErrorBody(this DownloadStatus status)
        {
            switch (status)
            {
                case DownloadStatus.PermanentFail: return Strings.Translation.C_DownloadErrorMixFailedBody;
                case DownloadStatus.TemporaryFail: return Strings.Translation.C_NetworkIssueErrorText;
                case DownloadStatus.DiskFullFail: return Strings.Translation.C_OfflineDiskFullErrorBody;
                case DownloadStatus.LimitedNetwork: return Strings.Translation.C_NetworkIssueErrorText;
                default: throw new NotSupportedException($"Status {status} is not supported");
            }
        }

        public static NavigationSubPage ToNavigationSubPage(this DownloadStatus status)
        {
            switch (status)
            {
                // Temporary and permanent failures share one subpage even though their titles and
                // bodies differ.
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                    return NavigationSubPage.Downloaderrormixfailed;

                case DownloadStatus.DiskFullFail:
                    return NavigationSubPage.Downloaderrordiskfull;

                case DownloadStatus.LimitedNetwork:
                    return NavigationSubPage.Networkissueerror;

                default: throw new NotSupportedException($"Status {status} is not supported");
            }
        }
    }
}
