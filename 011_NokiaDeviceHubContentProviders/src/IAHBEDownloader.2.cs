/*
 * Contract for a downloader that starts from a collection id and can be resumed or cancelled. It
 * raises separate events for apps, promoted apps and cancellation.
 */
using System;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IAHBEDownloader
    {
        event AppsDownloadedEventHandler AppsDownloadedHandler;
        event AppsDownloadedEventHandler PromotedAppsDownloadedHandler;
        event EventHandler AppsDownloadCancelledHandler;

        void Download(string collectionId);
        void ResumeDownload();
        void CancelDownload();
    }
}
