/*
 * Classifies download states for downloads, offline mixes, songs and bare statuses. The failed set
 * is TemporaryFail, PermanentFail, DiskFullFail and LimitedNetwork. The finished set is those four
 * plus Complete and Expired, and the status and IDownload checks also count Downloaded. A null
 * download, mix or song is neither finished nor failed.
 */
using GarvaTo.Features.Download;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Types.Radio;

namespace GarvaTo.Features.Extensions;

public static class DownloadExtensions
{
    /// <summary>
    /// Delegates to the status overload, so Downloaded counts as finished here, unlike in the
    /// OfflineMix and ISong overloads.
    /// </summary>
    public static bool IsFinished(this IDownload download)
    {
        return download != null && download.DownloadStatus.IsFinished();
    }

    public static bool IsFinished(this DownloadStatus downloadStatus)
    {
        switch (downloadStatus)
        {
            case DownloadStatus.Downloaded:
            case DownloadStatus.Complete:
            case DownloadStatus.Expired:
            case DownloadStatus.TemporaryFail:
            case DownloadStatus.PermanentFail:
            case DownloadStatus.DiskFullFail:
            case DownloadStatus.LimitedNetwork:
                return true;

            // These two, and any status not listed above, are not finished.
            case DownloadStatus.WaitingForWifi:
            case DownloadStatus.Pending:
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for the four failure states; each of them also counts as finished, so a failed
    /// download is always finished too.
    /// </summary>
    public static bool IsFailed(this IDownload download)
    {
        if (download != null)
        {
            switch (download.DownloadStatus)
            {
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                case DownloadStatus.DiskFullFail:
                case DownloadStatus.LimitedNetwork:
                    return true;
            }
        }

        return false;
    }

    public static bool IsFailed(this OfflineMix offlineMix)
    {
        if (offlineMix != null)
        {
            switch (offlineMix.DownloadStatus)
            {
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                case DownloadStatus.DiskFullFail:
                case DownloadStatus.LimitedNetwork:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Downloaded is not in this list, as for songs, so an offline mix in that state reads as
    /// unfinished.
    /// </summary>
    public static bool IsFinished(this OfflineMix offlineMix)
    {
        if (offlineMix != null)
        {
            switch (offlineMix.DownloadStatus)
            {
                case DownloadStatus.Complete:
                case DownloadStatus.Expired:
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                case DownloadStatus.DiskFullFail:
                case DownloadStatus.LimitedNetwork:
                    return true;
            }
        }

        return false;
    }

    public static bool IsFailed(this ISong offlineSong)
    {
        if (offlineSong != null)
        {
            switch (offlineSong.DownloadStatus)
            {
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                case DownloadStatus.DiskFullFail:
                case DownloadStatus.LimitedNetwork:
                    return true;
            }
        }

        return false;
    }

    public static bool IsFinished(this ISong song)
    {
        if (song != null)
        {
            switch (song.DownloadStatus)
            {
                case DownloadStatus.Complete:
                case DownloadStatus.Expired:
                case DownloadStatus.TemporaryFail:
                case DownloadStatus.PermanentFail:
                case DownloadStatus.DiskFullFail:
                case DownloadStatus.LimitedNetwork:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches the object overloads, so callers holding only a status get the same failure answer.
    /// </summary>
    public static bool IsFailed(this DownloadStatus status)
    {
        switch (status)
        {
            case DownloadStatus.TemporaryFail:
            case DownloadStatus.PermanentFail:
            case DownloadStatus.DiskFullFail:
            case DownloadStatus.LimitedNetwork:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Only Pending and Complete are playable, so a Downloaded or Expired status is not, and a
    /// playable Pending item is neither finished nor failed.
    /// </summary>
    public static bool IsPlayable(this DownloadStatus status)
    {
        if (status == DownloadStatus.Pending ||
            status == DownloadStatus.Complete)
        {
            return true;
        }

        return false;
    }
}
