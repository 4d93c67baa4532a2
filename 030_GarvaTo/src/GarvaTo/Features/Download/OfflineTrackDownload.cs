/*
 * Describes one track download of an offline mix: its source Uri, temporary DownloadPath, final
 * DestinationPath, group settings and progress state. It also moves the finished file into place.
 * The full constructor starts each download as Pending and defaults its group tag to the mix.
 * MoveFileAsync settles the status as Complete, or as DiskFullFail when the move throws an
 * IOException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Download
{
    public class OfflineTrackDownload : IOfflineTrackDownload
    {
        /// <summary>
        /// Leaves every property at its type's default value.
        /// </summary>
        public OfflineTrackDownload()
        {
        }

        public OfflineTrackDownload(int offlineMixId, int trackId, Uri source, string downloadPath, string destinationPath, bool encrypt = true, int retryCount = 0, string groupElementId = null, string groupTag = null, DownloadGroupFailureMode groupFailureMode = DownloadGroupFailureMode.Loose, double progressWeight = 1, OfflineDownloadTarget target = OfflineDownloadTarget.Mix)
        {
            OfflineMixId = offlineMixId;
            DownloadStatus = DownloadStatus.Pending;
            Uri = source;
            DownloadPath = downloadPath;
            DestinationPath = destinationPath;
            Encrypt = encrypt;
            RetryCount = retryCount;
            TrackId = trackId;
            GroupElementId = groupElementId;
            // With no tag given, the tag is the mix id in invariant culture, so mix 42 gives "42"
            // and all tracks of one mix share a tag.
            GroupTag = groupTag ?? offlineMixId.ToString(CultureInfo.InvariantCulture);
            GroupFailureMode = groupFailureMode;
            ProgressWeight = progressWeight;
            Target = target;
        }

        public string DestinationPath { get; set; }

        public string DownloadPath { get; set; }

        public DownloadStatus DownloadStatus { get; set; }

        public bool Encrypt { get; set; }

        public long Id { get; set; }

        public int OfflineMixId { get; set; }

        public double Progress { get; set; }

        public double ProgressWeight { get; set; }

        public bool DetailedProgress { get; set; }

        public int RetryCount { get; set; }

        public int TrackId { get; set; }

        public Uri Uri { get; set; }

        public string GroupElementId { get; set; }

        public string GroupTag { get; set; }

        public DownloadGroupFailureMode GroupFailureMode { get; set; }

        public OfflineDownloadTarget Target { get; set; }

        public async Task MoveFileAsync(IFileOperations fileOperations)
        {
            // Any status other than Complete or Downloaded is set to Complete, and the method
            // returns without touching the file.
            if (DownloadStatus != DownloadStatus.Complete && DownloadStatus != DownloadStatus.Downloaded)
            {
                DownloadStatus = DownloadStatus.Complete;
                return;
            }

            // When both paths are equal there is nothing to move.
            if (DownloadPath == DestinationPath)
            {
                DownloadStatus = DownloadStatus.Complete;
                return;
            }

            try
            {
                // The Encrypt flag is passed through to the move, and the status becomes Complete
                // only after the move succeeds.
                await fileOperations.MoveFile(DownloadPath, DestinationPath, Encrypt);
                DownloadStatus = DownloadStatus.Complete;
            }
            catch (IOException ioException)
            {
                Logger.Debug(this, "Message: {0}", ioException);                
                // Only an IOException is caught and mapped to DiskFullFail. Any other exception
                // propagates and leaves the status unchanged.
                DownloadStatus = DownloadStatus.DiskFullFail;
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
            // Every track of a mix hashes to its mix id, for example 42 for each track of mix 42.
            return OfflineMixId;
        }
    }
}
