/*
 * Maps a download failure status to the error title, error body and navigation sub-page shown for
 * on-demand downloads. All three switches accept the same five statuses, and any other status
 * throws NotSupportedException, so callers must pass only these.
 */
using GarvaTo.Features.Download;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;

namespace GarvaTo.Features
{
    public static class OnDemandExtensions
    {
        public static string ToOnDemandErrorTitle(this DownloadStatus status)
        {
            switch (status)
            {
                // Waiting for network is reported with the same failed title and body as a
                // permanent failure.
                case DownloadStatus.WaintingForNetwork:
                case DownloadStatus.PermanentFail:
                    return Translation.C_DownloadStateFailed;
                case DownloadStatus.TemporaryFail:
                    return Translation.C_DownloadStateConnectionError;
                case DownloadStatus.DiskFullFail:
                    return Translation.C_DiskFullErrorTitle;
                // Limited network shares the connection-error title and the network-issue body
                // with a temporary failure.
                case DownloadStatus.LimitedNetwork:
                    return Translation.C_DownloadStateConnectionError;
                default:
                    throw new System.NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }

        public static string ToOnDemandErrorBody(this DownloadStatus status)
        {
            switch (status)
            {
                case DownloadStatus.WaintingForNetwork:
                case DownloadStatus.PermanentFail:
                    return Translation.C_DownloadErrorMixFailedBody;
                case DownloadStatus.TemporaryFail:
                    return Translation.C_NetworkIssueErrorText;
                case DownloadStatus.DiskFullFail:
                    return Translation.C_OfflineDiskFullErrorBody;
                case DownloadStatus.LimitedNetwork:
                    return Translation.C_NetworkIssueErrorText;
                default:
                    throw new System.NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }


        public static NavigationSubPage ToOnDemandNavigationSubPage(this DownloadStatus status)
        {
            switch (status)
            {
                // Here waiting for network and temporary failure join permanent failure on the
                // song-failed page, unlike in the title and body mappings, while limited network
                // gets its own network-issue page.
                case DownloadStatus.WaintingForNetwork:
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                    return NavigationSubPage.Downloaderrorsongfailed;
                case DownloadStatus.DiskFullFail:
                    return NavigationSubPage.Downloaderrordiskfull;
                case DownloadStatus.LimitedNetwork:
                    return NavigationSubPage.Networkissueerror;

                default: throw new System.NotSupportedException(string.Format("Status {0} is not supported", status));
            }
        }

    }
}
