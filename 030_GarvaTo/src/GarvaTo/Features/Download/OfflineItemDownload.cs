/*
 * Models one file download that belongs to an offline mix, holding its source URI, a temporary
 * download path, a final destination path, its status and progress, and the group it belongs to. A
 * download starts as Pending. Once it reaches Downloaded or Complete, MoveFileAsync moves the file
 * from the download path to the destination path through the supplied IFileOperations and settles
 * the status. Hashing uses only the mix id, so every item of one mix hashes alike.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Download
{
    public class OfflineItemDownload : IOfflineItemDownload
    {
        public OfflineItemDownload()
        {
        }

        /// <summary>
        /// The optional parameters let a plain mix download be created from just its id, URI and
        /// two paths, with weight 1.0 and the Mix target.
        /// </summary>
        public OfflineItemDownload(int offlineMixId, Uri source, string downloadPath, string destinationPath, int retryCount = 0, string groupElementId = null, string groupTag = null, DownloadGroupFailureMode groupFailureMode = DownloadGroupFailureMode.None, double progressWeight = 1.0, OfflineDownloadTarget target = OfflineDownloadTarget.Mix)
        {
            OfflineMixId = offlineMixId;
            DownloadStatus = DownloadStatus.Pending;
            Uri = source;
            DownloadPath = downloadPath;
            DestinationPath = destinationPath;
            RetryCount = retryCount;
            GroupElementId = groupElementId;
            // With no tag given, items are grouped by mix: mix id 42 yields the tag "42",
            // formatted invariantly so the tag does not depend on the device culture.
            GroupTag = groupTag ?? offlineMixId.ToString(CultureInfo.InvariantCulture);
            GroupFailureMode = groupFailureMode;
            ProgressWeight = progressWeight;
            Target = target;
        }

        public Uri Uri { get; set; }
        public long Id { get; set; }
        public int OfflineMixId { get; set; }
        public string DestinationPath { get; set; }
        public string DownloadPath { get; set; }
        public int RetryCount { get; set; }

        public DownloadStatus DownloadStatus { get; set; }
        public double Progress { get; set; }
        public double ProgressWeight { get; set; }
        public bool DetailedProgress { get; set; }
        public string GroupElementId { get; set; }
        public string GroupTag { get; set; }
        public DownloadGroupFailureMode GroupFailureMode { get; set; }
        public OfflineDownloadTarget Target { get; set; }

        /// <summary>
        /// Call this after the transfer finishes; the status it leaves is either Complete or
        /// DiskFullFail.
        /// </summary>
        public async Task MoveFileAsync(IFileOperations fileOperations)
        {
            if (DownloadStatus == DownloadStatus.Complete || DownloadStatus == DownloadStatus.Downloaded)
            {
                // When both paths are the same string the file is already in place and no move is
                // attempted.
                if (DownloadPath != DestinationPath)
                {
                    try
                    {
                        await fileOperations.MoveFile(DownloadPath, DestinationPath);
                    }
                    catch (IOException ex)
                    {
                        Logger.Error(this, "Moving download of {0} to {1} failed with a DiskFull error: {2}", DownloadPath, DestinationPath, ex);
                        // Every IOException from the move is recorded as DiskFullFail, and the
                        // early return keeps the status from being overwritten with Complete
                        // below.
                        DownloadStatus = DownloadStatus.DiskFullFail;
                        return;
                    }
                }
            }
            // Reached after a successful move, when the paths match, or when the status was
            // neither Complete nor Downloaded; in each of these cases the status ends as Complete.
            DownloadStatus = DownloadStatus.Complete;
        }

        public void SaveToDatabase(IMusicDataContext context)
        {
        }

        public void RemoveFromDatabase(IMusicDataContext context)
        {
        }

        public override int GetHashCode()
        {
            // Items that share a mix id share a hash code, whatever their URI or paths.
            return OfflineMixId;
        }
    }
}
