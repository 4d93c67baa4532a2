namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Apps Downloaded Event handler delegate 
    /// </summary>
    /// <param name="sender">A download sender</param>
    /// <param name="e">Apps dw parameters</param>
    public delegate void AppsDownloadedEventHandler(object sender, AppsDownloadedEventArgs e);

    /// <summary>
    /// Application Download Status Event handler delegate 
    /// </summary>
    /// <param name="sender">A download sender</param>
    /// <param name="e">Apps dw parameters</param>
    public delegate void ApplicationDownloadStatusEventHandler(object sender, ApplicationDownloadStatusEventArgs e);

    /// <summary>
    /// AHBEDownloader Interface for downloading App Hub branded experience information
    /// </summary>
    public interface IAHBEDownloader
    {
        /// <summary>
        /// Apps downloaded event handler
        /// </summary>
        event AppsDownloadedEventHandler AppsDownloadedHandler;

        /// <summary>
        /// Downloaded Apps Event Handler
        /// </summary>
        event AppsDownloadedEventHandler PromotedAppsDownloadedHandler;

        /// <summary>
        /// Apps dw cancelled event handler
        /// </summary>
        event EventHandler AppsDownloadCancelledHandler;

        /// <summary>
        /// Download app hub branded experience information asynchronously
        /// </summary>
        /// <param name="accId">Acessory id</param>
        void Download(string accId);

        /// <summary>
        /// Cancel AH BE downloading (downloads Apps)
        /// </summary>
        void CancelDownload();

        /// <summary>
        /// Resume AH BE downloading
        /// </summary>
        void ResumeDownload();
    }
}
