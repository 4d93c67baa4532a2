/*
 * Abstract base for listeners that track a set of downloads and publish queue, status,
 * status-calculation and progress events. Filtering downloads, handling finished ones and updating
 * progress and status are left to subclasses. The two internal helpers reduce a download list to
 * one weighted percentage and one overall DownloadStatus. The Raise methods then pass such results
 * to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Offline
{
    public abstract class DownloadListener : IDownloadingListener
    {
        public event EventHandler QueueChanged;

        public event EventHandler StatusChanged;

        public event EventHandler<StatusEventArgs> StatusCalculated;

        public event EventHandler<ProgressEventArgs> ProgressCalculated;

        /// <summary>
        /// Virtual so subclasses can hook queue changes; subscribers receive null event args.
        /// </summary>
        public virtual void OnQueueChanged()
        {
            if (this.QueueChanged != null)
            {
                this.QueueChanged(this, null);
            }
        }

        public virtual void OnStatusChanged()
        {
            if (this.StatusChanged != null)
            {
                this.StatusChanged(this, null);
            }
        }

        public abstract Func<IDownload, bool> GetDownloadsPredicate(IDownload download);

        public abstract void OnDownloadFinished(IDownload download);

        public abstract void UpdateProgressAndStatus(IList<IDownload> downloads,
                                                     bool updateProgress = true,
                                                     bool updateStatus = true);

        /// <summary>
        /// Returns a weighted mean of Progress scaled to 0–100 and rounded up. Each download counts
        /// in proportion to its ProgressWeight.
        /// </summary>
        internal virtual double CalculateDownloadProgress(IList<IDownload> downloads)
        {
            if (downloads.Count > 0)
            {
                double result = downloads.Sum((download) => download.Progress*download.ProgressWeight);
                double progressWeightsSum = downloads.Sum((download) => download.ProgressWeight);

                // Example: progress 0.5 at weight 1 and 1.0 at weight 3 gives 3.5/4 = 0.875, which
                // becomes 87.5 and then 88.
                result = Math.Ceiling(result/progressWeightsSum*100);

                return result;
            }

            // An empty list reports zero progress.
            return 0;
        }

        /// <summary>
        /// Folds the downloads into one status and may exit early once failures pass the allowed
        /// tolerance. Items with mode None that fail are set to Progress 1 and treated as
        /// completed.
        /// </summary>
        internal virtual DownloadStatus CalculateOverallStatus(IEnumerable<IDownload> downloads)
        {
            DownloadStatus status = DownloadStatus.Pending;
            int failed = 0;
            int completed = 0;

            List<IDownload> queue = downloads.ToList();
            int total = queue.Count;

            // Loose items may fail up to one tenth of their count; for example, 20 Loose items
            // give a tolerance of 2.0.
            var looseSize = queue.Count(item => item.GroupFailureMode == DownloadGroupFailureMode.Loose);
            var tolerance = .1f * looseSize;

            foreach (var item in queue)
            {
                if (item.IsFailed())
                {
                    if (item.GroupFailureMode == DownloadGroupFailureMode.None)
                    {
                        item.Progress = 1;
                        completed++;
                        continue;
                    }

                    var tolerableFailures = (item.GroupFailureMode == DownloadGroupFailureMode.Loose ? tolerance : 0);

                    // A failure that still has retries keeps the group Downloading and is not
                    // counted as failed.
                    if (item.RetryCount > 0)
                    {
                        Logger.Debug(this, "Download {0} RetryCount={1}", item.Id, item.RetryCount);
                        status = DownloadStatus.Downloading;
                    }
                    else
                    {
                        failed++;
                    }

                    // The failed count is shared by all items but is compared with this item's own
                    // tolerance, so a non-Loose failure ends the loop once anything has failed.
                    if (failed > (tolerableFailures))
                    {
                        return item.DownloadStatus;
                    }
                }

                // Failed items within tolerance fall through to these checks as well.
                if (item.DownloadStatus == DownloadStatus.Downloading)
                {
                    status = DownloadStatus.Downloading;
                }

                if (item.DownloadStatus == DownloadStatus.Complete)
                {
                    completed++;
                }

                // By enum order, keeps the lowest status above Pending seen so far.
                if (item.DownloadStatus < status && item.DownloadStatus > DownloadStatus.Pending)
                {
                    status = item.DownloadStatus;
                }
            }

            // With nothing completed, the status from the loop is returned unchanged.
            if (completed > 0)
            {
                Logger.Debug(this, "CalculateOverallStatus - complete:{0} failed:{1} total:{2} status:{3}", completed, failed, total, status);
                if ((completed + failed) >= total)
                {
                    return DownloadStatus.Complete;
                }

                if (status == DownloadStatus.Pending
                    || status == DownloadStatus.Downloading)
                {
                    return DownloadStatus.Downloading;
                }
            }

            return status;
        }

        internal void RaiseProgressCalculated(ProgressEventArgs e)
        {
            // Copying the delegate first stops a subscriber who leaves between the null check and
            // the call from causing a null invocation.
            var handler = this.ProgressCalculated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void RaiseQueueChanged()
        {
            this.QueueChanged.SafeInvoke(this, null);
        }

        internal void RaiseStatusCalculated(StatusEventArgs e)
        {
            var handler = this.StatusCalculated;
            if (handler != null)
            {
                handler(this, e);
            }            
        }
        
        internal void RaiseStatusChanged()
        {
            this.StatusChanged.SafeInvoke(this, null);
        }
    }
}
