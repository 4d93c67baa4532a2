/*
 * Aggregates the downloads of one offline mix into a progress percentage and an overall status and
 * raises them as events. It also updates the data context as each track download finishes. Callers
 * pass one mix's downloads to UpdateProgressAndStatus, and both events take the mix id from the
 * first item. OnDownloadFinished handles one download at a time and raises no events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.RadioData;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Music.Features.Offline
{
    public class OfflineDownloadingListener : IDownloadingListener
    {
        private readonly IMusicDataContext _dataContext;
        /// <summary>
        /// The number of failed tracks with no retries left that is still tolerated; with the
        /// default of 5, the sixth such failure decides the status.
        /// </summary>
        private readonly int _maxFailedTracks;

        [SuppressMessage("MicrosoftInternalc",
                 "WriteEvents:Fire events on item call spec",
                 Justification = "We do not wait for all delegates to complete so we can not use ItemsChanged as is.")]
        public event EventHandler<ProgressEventArgs> ProgressCalculated;

        [SuppressMessage("MicrosoftInternalc",
         "WriteEvents:Fire events on item call spec",
         Justification = "We do not wait for all delegates to complete so we can not use ItemsChanged as is.")]
        public event EventHandler<StatusEventArgs> StatusCalculated;

        public OfflineDownloadingListener(IMusicDataContext dataContext, int maxFailedTracks = 5)
        {
            _dataContext = dataContext;
            _maxFailedTracks = maxFailedTracks;
        }

        /// <summary>
        /// Returns null for downloads that are not offline item downloads. The lambda casts every
        /// item it tests, so applying it to any other download type throws InvalidCastException.
        /// </summary>
        public Func<IDownload, bool> GetDownloadsPredicate(IDownload download)
        {
            var offlineDownload = download as IOfflineItemDownload;
            if (offlineDownload != null)
            {
                return (item =>
                    ((IOfflineItemDownload)item).OfflineMixId == offlineDownload.OfflineMixId);
            }

            return null;
        }

        public void UpdateProgressAndStatus(IList<IDownload> downloads, bool updateProgress = true, bool updateStatus = true)
        {
            if (updateProgress)
            {
                this.UpdateProgress(downloads);
            }

            if (updateStatus)
            {
                this.UpdateStatus(downloads);
            }
        }

        private void OnProgressCalculated(OfflineProgressEventArgs e)
        {
            var handler = ProgressCalculated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnStatusCalculated(OfflineStatusEventArgs e)
        {
            var handler = StatusCalculated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void UpdateProgress(IList<IDownload> downloads)
        {
            if (downloads.Count > 0)
            {
                // Averages Progress over all downloads, scales by 100 and rounds up. For example,
                // Progress values 0.5 and 0.25 give (0.25 + 0.125) * 100 = 37.5, which is reported
                // as 38.
                var progress = Math.Ceiling(downloads.Sum(download => download.Progress / downloads.Count()) * 100);
                // Requires the first item to be an IOfflineItemDownload; the whole list is
                // reported under its mix id.
                var offlineMixId = ((IOfflineItemDownload)downloads[0]).OfflineMixId;
                OnProgressCalculated(new OfflineProgressEventArgs(offlineMixId, progress));
            }
        }

        private void UpdateStatus(IList<IDownload> downloads)
        {
            if (downloads.Count > 0)
            {
                var offlineMixId = ((IOfflineItemDownload)downloads[0]).OfflineMixId;
                var status = this.CalculateOverallStatus(downloads);
                OnStatusCalculated(new OfflineStatusEventArgs(offlineMixId, status, this.GetDownloadsPredicate(downloads[0])));
            }
        }

        /// <summary>
        /// Complete tracks are marked ready and failed ones are removed by track id; other
        /// statuses, and downloads that are not OfflineTrackDownload, leave the data context
        /// untouched.
        /// </summary>
        public Task OnDownloadFinished(IDownload download)
        {
            var offlineTrackDownload = download as OfflineTrackDownload;
            if (offlineTrackDownload != null)
            {
                if (offlineTrackDownload.DownloadStatus == DownloadStatus.Complete)
                {
                    _dataContext.MarkOfflineTrackAsReady(offlineTrackDownload.TrackId);
                }
                else if (offlineTrackDownload.IsFailed())
                {
                    _dataContext.RemoveOfflineTrack(offlineTrackDownload.TrackId);
                }
            }

            return TaskUtility.NoOperation();
        }

        private DownloadStatus CalculateOverallStatus(IEnumerable<IDownload> downloads)
        {
            var status = DownloadStatus.Pending;

            var failed = 0;
            var success = 0;

            var downloadsList = downloads.ToList();
            var downloadCount = downloadsList.Count();
            foreach (var d in downloadsList)
            {
                if (d.IsFailed())
                {
                    if (d is IOfflineTrackDownload)
                    {
                        // A failed track that still has retries left keeps the mix in Downloading
                        // and is not counted as failed.
                        if (d.RetryCount > 0)
                        {
                            status = DownloadStatus.Downloading;
                        }
                        else
                        {
                            failed++;
                        }

                        // Once the count passes the limit, the method returns this download's own
                        // failure status at once and skips the remaining downloads.
                        if (failed > _maxFailedTracks)
                        {
                            return d.DownloadStatus;
                        }
                    }
                    else
                    {
                        // mix failure
                        success++;
                    }
                }

                if (d.DownloadStatus == DownloadStatus.Expired)
                {
                    // Downloading when one is expired
                    status = DownloadStatus.Downloading;
                }

                if (d.DownloadStatus == DownloadStatus.Complete)
                {
                    success++;
                }

                // When there are many download statuses, we prefer the less progressed status
                if (d.DownloadStatus < status && d.DownloadStatus > DownloadStatus.PermanentFail)
                {
                    status = d.DownloadStatus;
                }
            }

            if (success > 0)
            {
                // Example: four tracks, three Complete and one failed with RetryCount 0, give
                // success 3 and failed 1; 3 + 1 >= 4, so the result is Complete. A track that is
                // still retrying counts in neither total and holds this back.
                if ((success + failed) >= downloadCount)
                {
                    return DownloadStatus.Complete;
                }

                // Some downloads succeeded but not all have settled, so a running status that is
                // still Pending or Expired is reported as Downloading.
                if (status == DownloadStatus.Pending || status == DownloadStatus.Expired)
                {
                    status = DownloadStatus.Downloading;
                }
            }

            return status;
        }
    }
}
