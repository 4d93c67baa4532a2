/*
 * Describes one download: its id, retry count, status, progress and progress weight, source Uri,
 * download and destination paths, group tag, group element and group failure mode, and its offline
 * target. A download can move its own file through IFileOperations and save itself to, or remove
 * itself from, an IMusicDataContext.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Features.Download
{
    public interface IDownload
    {
        long Id { get; set; }

        int RetryCount { get; set; }

        DownloadStatus DownloadStatus { get; set; }

        string DestinationPath { get; set; }

        double Progress { get; set; }

        /// <summary>
        /// True if the table series query should be used to track download progress
        /// </summary>
        bool DetailedProgress { get; set; }

        Uri Uri { get; set; }

        string DownloadPath { get; set; }

        double ProgressWeight { get; set; }

        string GroupTag { get; set; }

        string GroupElementId { get; set; }

        /// <summary>
        /// default(DownloadGroupFailureMode) is Loose, so a zero-initialised value reads as Loose.
        /// </summary>
        DownloadGroupFailureMode GroupFailureMode { get; set; }

        OfflineDownloadTarget Target { get; set; }

        Task MoveFileAsync( IFileOperations fileOperations );

        void SaveToDatabase( IMusicDataContext context );

        void RemoveFromDatabase( IMusicDataContext context );
    }
}
