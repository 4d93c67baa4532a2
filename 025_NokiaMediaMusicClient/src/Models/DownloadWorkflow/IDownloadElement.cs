/*
 * A single file transfer within a download. It holds its background transfer id, byte counts, last
 * HTTP status, media type and quality, and raises progress, error and status-change events.
 */
using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using Microsoft.Phone.BackgroundTransfer;
    using Music.Private.Commands;
    using Utilities.Phone.BackgroundTransfer;

    public interface IDownloadElement
    {
        event EventHandler<DownloadElementProgressEventArgs> ProgressChange;
        event EventHandler<Exception> TransferError;
        event EventHandler TransferStatusChange;

        String BackgroundTransferServiceId { get; set; }

        Int64 BytesReceived { get; set; }

        String EntityId { get; }

        Boolean FailIsFatal { get; }

        Int64 FileSize { get; set; }

        String FileType { get; }

        Int64 LastHttpStatus { get; set; }

        MediaType MediaType { get; }

        Boolean Processed { get; }

        SoundQuality SoundQuality { get; }

        TransferStatus TransferStatus { get; set; }

        string Url { get; }

        /// <summary>
        /// Builds the element's file name from the download's stem, using the default type when
        /// needed.
        /// </summary>
        String FilenameDownload(string filenameStem, string defaultFileType);

        void SetBackgroundTransferServiceId(string id);

        /// <summary>
        /// Subscribe and UnSubscribe link the element to a background transfer request;
        /// IChangeDownload has matching methods that also take the element.
        /// </summary>
        void Subscribe(IBackgroundTransferRequest request);

        void UnSubscribe(IBackgroundTransferRequest currentRequest);
    }
}
