/*
 * Tracks the downloads that make up an offline mix, grouped by GroupTag. Progress and status are
 * worked out over a group and raised as events carrying the group tag or the offline mix id. Each
 * finished track download updates the music data context, so the stored track is either marked
 * ready or removed.
 */
using System;
using System.Collections.Generic;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Features.Offline
{
    public class OfflineDownloadingListener : DownloadListener
    {
        readonly IMusicDataContext _dataContext;

        public OfflineDownloadingListener(IMusicDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public override Func<IDownload, bool> GetDownloadsPredicate(IDownload download)
        {
            // Matches mix-targeted downloads that share the given download's GroupTag; the
            // returned predicate is handed out with status events.
            return item => item.Target == OfflineDownloadTarget.Mix && item.GroupTag == download.GroupTag;
        }

        public override void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true)
        {
            if (updateProgress)
            {
                UpdateProgress(downloads);
            }

            if (updateStatus)
            {
                UpdateStatus(downloads);
            }
        }

        public override void OnQueueChanged()
        {
            RaiseQueueChanged();
        }

        void UpdateProgress(IList<IDownload> downloads)
        {
            if (downloads.Count > 0)
            {
                var offliningProgress = CalculateDownloadProgress(downloads);
                // The group tag is taken from the first download, so the list is treated as a
                // single group; an empty list raises nothing.
                RaiseProgressCalculated(new OfflineProgressEventArgs(downloads[0].GroupTag, offliningProgress));
            }
        }

        void UpdateStatus(IList<IDownload> downloads)
        {
            if (downloads.Count > 0)
            {
                // The first download must implement IOfflineItemDownload, otherwise the cast
                // throws; its mix id labels the whole batch.
                var offlineMixId = ((IOfflineItemDownload) downloads[0]).OfflineMixId;
                var offliningStatus = CalculateOverallStatus(downloads);
                RaiseStatusCalculated(new OfflineStatusEventArgs(offlineMixId, offliningStatus, GetDownloadsPredicate(downloads[0])));

                // Status changes are raised only once the overall status is anything other than
                // Downloading.
                if (offliningStatus != DownloadStatus.Downloading)
                {
                    RaiseStatusChanged();
                }
            }
        }

        public override void OnDownloadFinished(IDownload download)
        {
            var trackDownload = download as OfflineTrackDownload;
            if (trackDownload != null)
            {
                // Downloads of other types, and track downloads whose status is neither Complete
                // nor failed, leave the data context untouched.
                if (trackDownload.DownloadStatus == DownloadStatus.Complete)
                {
                    _dataContext.MarkOfflineTrackAsReady(trackDownload.TrackId);
                }
                else if (trackDownload.IsFailed())
                {
                    _dataContext.RemoveOfflineTrack(trackDownload.TrackId);
                }
            }
        }
    }
}
