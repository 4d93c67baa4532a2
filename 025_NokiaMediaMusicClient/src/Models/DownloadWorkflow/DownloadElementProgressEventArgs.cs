/*
 * Immutable snapshot of transfer progress, set once in the constructor.
 */
using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public class DownloadElementProgressEventArgs : EventArgs
    {
        /// <summary>
        /// DownloadElement passes the background transfer request's received and total byte counts
        /// here.
        /// </summary>
        public DownloadElementProgressEventArgs(long bytesReceived, long totalBytesToReceive)
        {
            this.BytesReceived = bytesReceived;
            this.TotalBytesToReceive = totalBytesToReceive;
        }

        public long BytesReceived { get; private set; }

        public long TotalBytesToReceive { get; private set; }
    }
}
