/*
 * Represents one queued download of a file that is not a track, tied to an offline mix through
 * OfflineMixId. The constructor starts every item as Pending. MoveFileAsync relocates the finished
 * file from its download path to its destination, and acts only once DownloadStatus has become
 * Complete.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.RadioData;

namespace Nokia.Music.Features.Download
{
    public class OfflineItemDownload : IOfflineItemDownload, IDownload
    {
        public OfflineItemDownload()
        {
        }

        public OfflineItemDownload(int offlineMixId, Uri source, string downloadPath, string destinationPath, int retryCount = 0)
        {
            this.OfflineMixId = offlineMixId;
            this.DownloadStatus = DownloadStatus.Pending;
            this.Uri = source;
            this.DownloadPath = downloadPath;
            this.DestinationPath = destinationPath;
            this.RetryCount = retryCount;
        }

        public Uri Uri { get; set; }

        public long Id { get; set; }
        
        public int OfflineMixId { get; set; }

        public string DestinationPath { get; set; }

        public string DownloadPath { get; set; }

        public int RetryCount { get; set; }

        public DownloadStatus DownloadStatus { get; set; }

        public double Progress { get; set; }

        public async Task MoveFileAsync(IFileOperations fileOperations)
        {
            // The move is skipped when both paths are equal. This is the case for artwork paths
            // built with PathInfo's single-argument constructor, because TemporaryPath then falls
            // back to Path.
            if (this.DownloadStatus == DownloadStatus.Complete && this.DownloadPath != this.DestinationPath)
            {
                try
                {
                    // An item (unlike a track) is stored unencrypted; any IOException, including an
                    // existing target, is recorded as DiskFullFail.
                    await fileOperations.MoveFile(this.DownloadPath, this.DestinationPath, encrypt: false);
                }
                catch (IOException)
                {
                    this.DownloadStatus = DownloadStatus.DiskFullFail;
                }
            }
        }

        public void SaveToDatabase(IMusicDataContext context)
        {
        }

        public void RemoveFromDatabase(IMusicDataContext context)
        {
        }

        /// <summary>
        /// All items of the same offline mix share one hash code, because only OfflineMixId is
        /// used.
        /// </summary>
        public override int GetHashCode()
        {
            return this.OfflineMixId;
        }
    }
}
