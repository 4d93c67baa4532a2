namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using Nokia.DeviceHub.Models;

    /// <summary>
    /// Application Download Status Event Argument
    /// </summary>
    public class ApplicationDownloadStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Intialize an event with a download status
        /// </summary>
        /// <param name="inDownloadStatus">The download status of app</param>
        public ApplicationDownloadStatusEventArgs(AppsDownloadStatus inDownloadStatus)
        {
            // The status is fixed at construction.
            this.DownloadStatus = inDownloadStatus;
        }

        /// <summary>
        /// Gets the download status of the application
        /// </summary>
        public AppsDownloadStatus DownloadStatus { get; private set; }
    }
}
