/*
 * Holds three binding converters that turn download state into drawable resource ids. Two of them
 * switch on DownloadStatus and group related statuses under one icon. The third picks between two
 * icons from a boolean.
 */
using System;
using System.Globalization;
using Android.Graphics.Drawables;
using Cirrious.CrossCore.Converters;
using GarvaTo.Features.Download;

namespace GarvaTo.Droid.Converters
{
    /// <summary>
    /// Groups statuses as queued, failed to queue, in progress and failed; the in-progress group
    /// covers the paused states as well.
    /// </summary>
    public class DownloadStatusIconConverter : MvxValueConverter<DownloadStatus, int>
    {
        protected override int Convert(DownloadStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case DownloadStatus.AlbumQueued:
                    return Resource.Drawable.icon_published;
                case DownloadStatus.Queued:
                    return Resource.Drawable.icon_download;
                case DownloadStatus.FailedToQueue:
                case DownloadStatus.FailedToQueueTimeOut:
                case DownloadStatus.FailedToQueueQuotaExceeded:
                case DownloadStatus.FailedToQueueNotAvailable:
                    return Resource.Drawable.icon_unpublishable;
                case DownloadStatus.Downloading:
                case DownloadStatus.Paused:
                case DownloadStatus.PausedFailed:
                    return Resource.Drawable.icon_publishable;
                case DownloadStatus.Failed:
                case DownloadStatus.FailedCannotResume:
                    return Resource.Drawable.icon_retry;
                // A resource id of 0 names no resource, so the bound image shows nothing; Pending
                // is one of the statuses that lands here.
                default:
                    return 0; //empty drawable
            }
        }
    }

    /// <summary>
    /// Unlike the converter above, this one shows AlbumQueued with the retry icon and gives Pending
    /// the in-progress icon. FailedCannotResume falls through to no icon here.
    /// </summary>
    public class DownloadStatusToOfflineIconConverter : MvxValueConverter<DownloadStatus, int>
    {
        protected override int Convert(DownloadStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case DownloadStatus.AlbumQueued:
                case DownloadStatus.Failed:
                    return Resource.Drawable.icon_retry;
                case DownloadStatus.FailedToQueue:
                case DownloadStatus.FailedToQueueTimeOut:
                case DownloadStatus.FailedToQueueQuotaExceeded:
                case DownloadStatus.FailedToQueueNotAvailable:
                    return Resource.Drawable.icon_unpublishable;
                case DownloadStatus.Downloading:
                case DownloadStatus.Paused:
                case DownloadStatus.Pending:
                case DownloadStatus.PausedFailed:
                    return Resource.Drawable.icon_publishable;
                default:
                    return 0; //empty drawable
            }
        }
    }

    /// <summary>
    /// A true value picks the clear icon and false picks the checkbox icon.
    /// </summary>
    public class OfflineButtonConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.icon_clear_annotation : Resource.Drawable.icon_checkbox_recommendation;
        }
    }
}
