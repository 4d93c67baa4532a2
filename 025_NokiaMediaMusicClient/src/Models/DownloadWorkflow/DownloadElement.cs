using System;
using System.IO;
using System.Text;
using Microsoft.Phone.BackgroundTransfer;
using Nokia.Music.Private.Commands;
using Nokia.Utilities.Phone.BackgroundTransfer;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    /// <summary>
    /// Like a simplified and more platform specific event args object but is actually wrapper for microsoft data
    /// </summary>
    public sealed class DownloadElement : IDownloadElement
    {
        public DownloadElement()
        {
            // A failure is treated as fatal by default, and callers must clear this flag
            // explicitly.
            this.FailIsFatal = true;
        }

        /// <summary>
        /// Raised when background transfer notifies us of a progress change
        /// </summary>
        public event EventHandler<DownloadElementProgressEventArgs> ProgressChange;

        /// <summary>
        /// Raised when background transfer notifies us of a status change
        /// </summary>
        public event EventHandler TransferStatusChange;

        /// <summary>
        /// Raised when background transfer notifies us of a status change to error
        /// </summary>
        public event EventHandler<Exception> TransferError;

        /// <summary>
        /// Only valid if set from incoming response
        /// </summary>
        public string EntityId { get; set; }

        public string BackgroundTransferServiceId { get; set; }

        public TransferStatus TransferStatus { get; set; }

        public bool FailIsFatal { get; set; }

        public string FileType { get; set; }

        public MediaType MediaType { get; set; }

        public string Url { get; set; }

        public long LastHttpStatus { get; set; }

        public long FileSize { get; set; }

        public long BytesReceived { get; set; }

        public SoundQuality SoundQuality { get; set; }

        public bool Processed
        {
            get
            {
                // This is true only after UnSubscribe has cleared the id to empty and the last
                // reported status was Completed. A null id does not count as processed.
                return this.BackgroundTransferServiceId == string.Empty && this.TransferStatus == TransferStatus.Completed;
            }
        }

        /// <summary>
        /// Used by background transfer service after a start/end call where reasigned a new id.
        /// </summary>
        /// <param name="id">New id</param>
        public void SetBackgroundTransferServiceId(string id)
        {
            this.BackgroundTransferServiceId = id;
        }

        /// <summary>
        /// This adopts the request's id and then pushes its current progress and status
        /// immediately, so listeners do not wait for the next platform event.
        /// </summary>
        public void Subscribe(IBackgroundTransferRequest backgroundTransferRequest)
        {
            if (backgroundTransferRequest == null)
            {
                throw new ArgumentNullException("backgroundTransferRequest");
            }

            this.SetBackgroundTransferServiceId(backgroundTransferRequest.RequestId);
            backgroundTransferRequest.TransferProgressChanged += this.OnUpdateProgress;
            backgroundTransferRequest.TransferStatusChanged += this.OnUpdateDownloadState;

            // The handlers are attached before the initial push, so an update that arrives in
            // between is still delivered, possibly twice.
            this.OnUpdateProgress(backgroundTransferRequest);
            this.OnUpdateDownloadState(backgroundTransferRequest);
        }

        public void UnSubscribe(IBackgroundTransferRequest backgroundTransferRequest)
        {
            if (backgroundTransferRequest == null)
            {
                throw new ArgumentNullException("backgroundTransferRequest");
            }

            backgroundTransferRequest.TransferProgressChanged -= this.OnUpdateProgress;
            backgroundTransferRequest.TransferStatusChanged -= this.OnUpdateDownloadState;

            // Clearing the id to empty, together with a Completed status, is what marks the
            // element as Processed.
            this.SetBackgroundTransferServiceId(string.Empty);
        }

        private void OnUpdateProgress(IBackgroundTransferRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // TotalBytesToReceive can be -1 while the size is unknown, and it is passed through
            // unchanged.
            this.FileSize = request.TotalBytesToReceive;
            this.BytesReceived = request.BytesReceived;
            this.RaiseProgressChange(this.BytesReceived, this.FileSize);
        }

        private void RaiseProgressChange(long bytesReceived, long totalBytesToReceive)
        {
            if (this.ProgressChange != null)
            {
                this.ProgressChange(this, new DownloadElementProgressEventArgs(bytesReceived, totalBytesToReceive));
            }
        }

        private void OnUpdateDownloadState(IBackgroundTransferRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            this.TransferStatus = request.TransferStatus;
            // When an error is present, only TransferError is raised and TransferStatusChange is
            // skipped for this update.
            Exception error = request.TransferError;
            this.LastHttpStatus = request.StatusCode;
            this.FileSize = request.TotalBytesToReceive;
            this.BytesReceived = request.BytesReceived;

            if (error != null)
            {
                this.RaiseTransferError(error);
            }
            else
            {
                this.RaiseTransferStatusChange(this.TransferStatus);
            }
        }

        private void RaiseTransferError(Exception error)
        {
            if (this.TransferError != null)
            {
                this.TransferError(this, error);
            }
        }

        private void RaiseTransferStatusChange(TransferStatus transferStatus)
        {
            if (this.TransferStatusChange != null)
            {
                // The status itself is not passed with the event; handlers read TransferStatus
                // from the element.
                this.TransferStatusChange(this, null);
            }
        }

        /// <summary>
        /// Computes the "Filename" for this element given the base name - should normally be a GUID.
        /// This generates a pseudo-hierarchical filename so that qualities and assets are grouped
        /// in a meaningful manner.
        /// 
        /// Note: A new instance of the string is created each time.
        /// </summary>
        /// <returns>
        /// The filename to use - a new instance of the string is generated each time.
        /// </returns>
        public string FilenameDownload(string filenameStem, string defaultFileType)
        {
            var sb = new StringBuilder();
            sb.Append(filenameStem);
            sb.Append(Path.AltDirectorySeparatorChar);
            // Example: stem "abc", quality High, EntityId "42", FileType "mp3" gives
            // "abc/High/42.mp3". Without an EntityId the result is "abc/High.mp3".
            sb.Append(Enum.GetName(typeof(SoundQuality), this.SoundQuality));
            if (!string.IsNullOrWhiteSpace(this.EntityId))
            {
                sb.Append(Path.AltDirectorySeparatorChar);
                sb.Append(this.EntityId);
            }
            sb.Append('.');

            // A blank FileType falls back to defaultFileType, and if that is also blank the name
            // ends with a bare '.'.
            sb.Append(string.IsNullOrWhiteSpace(this.FileType) ? defaultFileType : this.FileType);

            return sb.ToString();
        }
    }
}
