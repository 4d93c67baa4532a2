/*
 * Holds the state of one track download that belongs to an offline mix, and after a successful
 * download moves the file from its download location to its destination. Status starts at Pending.
 * A failed move is recorded as DiskFullFail rather than thrown, and hash codes come from the
 * owning mix id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Download
{
    public class OfflineTrackDownload : IOfflineTrackDownload
    {
        public OfflineTrackDownload()
        {
        }

        public OfflineTrackDownload(int offlineMixId, int trackId, Uri source, string downloadPath, string destinationPath, bool encrypt = false, int retryCount = 0)
        {
            OfflineMixId = offlineMixId;

            DownloadStatus = DownloadStatus.Pending;
            Uri = source;
            DownloadPath = downloadPath;
            DestinationPath = destinationPath;

            Encrypt = encrypt;
            RetryCount = retryCount;

            TrackId = trackId;
        }

        public String DestinationPath { get; set; }

        public String DownloadPath { get; set; }

        public DownloadStatus DownloadStatus { get; set; }

        public bool Encrypt { get; set; }

        /// <summary>
        /// Neither constructor sets Id, so it stays 0 unless assigned.
        /// </summary>
        public long Id { get; set; }

        public int OfflineMixId { get; set; }
        public int TrackId { get; set; }

        public double Progress { get; set; }

        public Int32 RetryCount { get; set; }

        public Uri Uri { get; set; }

        [SuppressMessage("Microsoft.VisualStudio.Threading.Analyzers", "VSTHRD200:UseAsyncSuffixForAsyncMethods", Justification = "Matching the interface")]
        public async Task MoveFileAsync(IFileOperations fileOperations)
        {
            // Moves only when the download is Complete and the two paths differ; in any other case
            // the call does nothing.
            if (DownloadStatus == DownloadStatus.Complete && DownloadPath != DestinationPath)
            {
                try
                {
                    await fileOperations.MoveFile(DownloadPath, DestinationPath, Encrypt);
                }
                catch (IOException e)
                {
                    Logger.Debug(this, "Message: {0}", e);
                    // Every IOException from the move, not only one caused by a full disk, is
                    // reported as DiskFullFail.
                    DownloadStatus = DownloadStatus.DiskFullFail;
                }
            }
        }

        public void RemoveFromDatabase(IMusicDataContext context)
        {
        }

        public void SaveToDatabase(IMusicDataContext context)
        {
        }

        public override int GetHashCode()
        {
            // All tracks of the same mix share a hash code.
            return OfflineMixId;
        }
    }
}
