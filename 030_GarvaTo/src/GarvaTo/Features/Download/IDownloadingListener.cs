/*
 * A download listener: it supplies a predicate for each download, updates progress and status for
 * a list of downloads, reacts to finished downloads and queue changes, and raises the matching
 * events.
 */
using System;
using System.Collections.Generic;

namespace GarvaTo.Features.Download
{
    public interface IDownloadingListener
    {
        event EventHandler<ProgressEventArgs> ProgressCalculated;

        event EventHandler<StatusEventArgs> StatusCalculated;

        event EventHandler StatusChanged;

        event EventHandler QueueChanged;

        Func<IDownload, bool> GetDownloadsPredicate( IDownload download );

        /// <summary>
        /// Both flags default to true, so one call updates progress and status unless the caller
        /// passes false.
        /// </summary>
        void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true);

        void OnDownloadFinished( IDownload download );

        void OnQueueChanged();
    }
}
