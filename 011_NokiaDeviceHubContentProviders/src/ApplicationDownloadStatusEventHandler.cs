/*
 * Declares the delegates and enums for app download reporting: a status handler carrying its own
 * event args, a plain cancel handler, the download states (NotStarted is zero, the default) and
 * the download trigger kinds.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    public delegate void ApplicationDownloadStatusEventHandler(object sender, ApplicationDownloadStatusEventArgs e);
    public delegate void AppsDownloadCanceledEventHandler(object sender, EventArgs e);
    public enum AppsDownloadStatus
    {
        NotStarted = 0,
        Downloading,
        Downloaded,
        PromotedAppsDownloaded,
        Failed,
        Canceling,
        Cancelled
    }

    public enum AppsDownloadType
    {
        Normal,
        Timed,
        Launched
    }
}
