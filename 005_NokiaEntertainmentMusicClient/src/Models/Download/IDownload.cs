using System;
using System.ComponentModel;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    /// <summary>
    /// A queued file transfer as the download lists show it.
    /// </summary>
    internal interface IDownload : INotifyPropertyChanged
    {
        string Id { get; }

        string Group { get; }

        string FileName { get; }

        Uri Uri { get; }

        Uri Thumbnail { get; }

        string DisplayTitlePrimary { get; }

        string DisplayTitleSecondary { get; }

        DateTime CreationTime { get; }

        DownloadStatus DownloadStatus { get; }

        /// <summary>
        /// The transfer's last outcome (an HTTP status, or why there was none).
        /// </summary>
        HttpStatusCodeExtended StatusCode { get; }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        double Progress { get; }

        int RetryCount { get; set; }

        /// <summary>
        /// The file written once the download completed; null before.
        /// </summary>
        IStorageFile ResultantFile { get; }

        /// <summary>
        /// Lets a failed download be tried again from scratch.
        /// </summary>
        void ResetRetry();
    }
}
