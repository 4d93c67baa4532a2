/*
 * Keeps the progress and status of downloads up to date by polling Android's DownloadManager and
 * pushing the results to listeners. PostOperation wraps each download in a polling loop, queues it
 * under the download's hash code and schedules a delayed Run. Run hands every queued loop that is
 * not yet running to a private four-thread pool. Each loop finds the downloads that its listeners'
 * predicates select and reads their rows from the DownloadManager. It then updates each item and
 * notifies the listeners, sleeps, and repeats until no downloads match; at that point it frees its
 * queue slot and ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Java.Lang;
using Java.Util.Concurrent;
using GarvaTo.Droid.Extensions;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using Thread = Java.Lang.Thread;
using IRunnable = Java.Lang.IRunnable;
using DownloadStatus = GarvaTo.Features.Download.DownloadStatus;

namespace GarvaTo.Droid.Models.Offline
{
    public class PeriodicRunnable : Java.Lang.Object, IRunnable
    {
        private readonly IDownloader _downloader;

        private readonly DownloadManager _downloadManager;

        private readonly object _lock = new object();

        private readonly ScheduledThreadPoolExecutor _periodicExecutor;
        
        /// <summary>
        /// Queued polling loops, keyed by the hash code of the download they poll, so downloads
        /// with equal hash codes share a single slot.
        /// </summary>
        private readonly Dictionary<int, WrapperRunnable> _queue = new Dictionary<int, WrapperRunnable>();
        
        private readonly object _runningLock = new object();

        private readonly ScheduledThreadPoolExecutor _executor;

        private readonly long _timeInterval;
        
        private IFuture _futureTask;
        
        private bool _isRunning;

        public PeriodicRunnable(Context context, ScheduledThreadPoolExecutor periodicExecutor, IDownloader downloader, long timeIntervalMiliseconds = 1000)
        {
            _downloadManager = (DownloadManager)context.GetSystemService(Context.DownloadService);
            _downloader = downloader;
            _periodicExecutor = periodicExecutor;
            // This private pool runs at most four polling loops at once; any further loops wait in
            // its queue until a thread frees up.
            _executor = new ScheduledThreadPoolExecutor(4);
            _timeInterval = timeIntervalMiliseconds;
        }

        /// <summary>
        /// Clears every queued loop and shuts the private pool down, which interrupts any loops
        /// that are running. After this call the pool accepts no new tasks.
        /// </summary>
        public void CancelAll()
        {
            Stop();
            lock (_lock)
            {
                _queue.Clear();
            }
            _executor.ShutdownNow();
        }

        /// <summary>
        /// Only removes queue slots. A loop that is already running keeps polling until it finds no
        /// matching downloads.
        /// </summary>
        public void CancelOperation(params IDownload[] download)
        {
            lock (_lock)
            {
                foreach (var d in download)
                {
                    var hashCode = d.GetHashCode();

                    if (_queue.ContainsKey(hashCode))
                    {
                        _queue.Remove(hashCode);
                    }
                }
            }
        }

        public void PostOperation(IDownload download, IDownloadingListener[] listeners)
        {
            var hashCode = download.GetHashCode();
            // The wrapper is built before the lock is taken, and it is thrown away when a loop for
            // the same hash code is already queued.
            var wrapper = GetOperation(download, listeners);

            lock (_lock)
            {
                if (!_queue.ContainsKey(hashCode))
                {
                    _queue.Add(hashCode, wrapper);
                }
            }

            Start();
        }

        public void Run()
        {
            lock (_lock)
            {
                // Running is set as soon as a wrapper starts, so a loop that is already active is
                // not submitted a second time.
                foreach (var item in _queue.Where(x => !x.Value.Running))
                {
                    _executor.Execute(item.Value);
                }
                // Stopped under the queue lock, so a later post's fresh run is not cancelled.
                Stop();
            }
        }

        private WrapperRunnable GetOperation(IDownload download, IDownloadingListener[] listeners)
        {
            // The variable is declared before the lambda so that the loop can compare the queue
            // slot against itself when it exits.
            WrapperRunnable operation = null;
            operation = new WrapperRunnable(() =>
            {
                while (true)
                {
                    var downloads = new List<IDownload>();

                    foreach (var listener in listeners)
                    {
                        var downloadPropertyPredicate = listener.GetDownloadsPredicate(download);
                        if (downloadPropertyPredicate != null)
                        {
                            // ToList runs before AddRange, so Contains only filters out items
                            // added by earlier listeners. Duplicates within one listener's batch
                            // stay in the list and are collapsed by the id step below.
                            downloads.AddRange(_downloader.GetDownloads(downloadPropertyPredicate).Where(d => !downloads.Contains(d)).ToList());
                        }
                    }

                    // Each id appears only once in the query filter, even when several listeners
                    // select the same download.
                    var downloadIds = downloads.Select(item => item.Id).ToList().Distinct().ToList();

                    if (downloadIds.Any())
                    {
                        using (var query = new DownloadManager.Query())
                        {
                            query.SetFilterById(downloadIds.ToArray());

                            using (var cursor = _downloadManager.InvokeQuery(query))
                            {
                                if (cursor.Count > 0)
                                {
                                    cursor.MoveToFirst();

                                    var bytesDownloadedColumn = cursor.GetColumnIndex(DownloadManager.ColumnBytesSoFar);
                                    var bytesTotalColumn = cursor.GetColumnIndex(DownloadManager.ColumnTotalSizeBytes);
                                    var statusColumn = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
                                    var reasonColumn = cursor.GetColumnIndex(DownloadManager.ColumnReason);
                                    var idColumn = cursor.GetColumnIndex(DownloadManager.ColumnId);

                                    while (!cursor.IsAfterLast)
                                    {
                                        var itemToUpdate = downloads.FirstOrDefault(item => item.Id == cursor.GetLong(idColumn));

                                        // If a returned row matches no collected download, that
                                        // download is removed from the DownloadManager and the row
                                        // is skipped.
                                        if (itemToUpdate == null)
                                        {
                                            _downloadManager.Remove(new[] { cursor.GetLong(idColumn) });
                                            cursor.MoveToNext();
                                            continue;
                                        }

                                        // Items that are already finished keep their status and
                                        // progress untouched.
                                        if (itemToUpdate.IsFinished())
                                        {
                                            cursor.MoveToNext();
                                            continue;
                                        }

                                        var total = (float)cursor.GetLong(bytesTotalColumn);
                                            var current = (float)cursor.GetLong(bytesDownloadedColumn);
                                            // Converts Android's status column, together with its
                                            // reason code, into the app's DownloadStatus.
                                            var status = ((Android.App.DownloadStatus)cursor.GetInt(statusColumn)).ToDownloadStatus(cursor.GetInt(reasonColumn));

                                            // The new status is copied only when IsFinished is
                                            // false for it; progress below is still recalculated
                                            // either way.
                                            if (!status.IsFinished())
                                            {
                                                itemToUpdate.DownloadStatus = status;
                                            }

                                            // AlbumQueued and failed items show full progress.
                                            // Otherwise progress is bytes so far divided by total
                                            // bytes, so 5 MB of 20 MB gives 0.25, and an unknown
                                            // total of 0 gives 0 instead of dividing by zero.
                                            itemToUpdate.Progress = (itemToUpdate.DownloadStatus == DownloadStatus.AlbumQueued) ? 1 : (itemToUpdate.IsFailed() ? 1 : ((total > 0) ? (current / total) : 0));
                                            cursor.MoveToNext();
                                    }//while
                                }//if cursor.Count

                                // Closes the cursor explicitly before the using block disposes of
                                // it.
                                cursor.Close();
                            }//using
                        }//using

                        // The predicates are requested again, and each listener receives only the
                        // subset of downloads that its own predicate selects.
                        foreach (var listener in listeners)
                        {
                            var listenerPredicate = listener.GetDownloadsPredicate(download);
                            if (listenerPredicate == null)
                            {
                                continue;
                            }

                            var downloadItems = downloads.Where(listenerPredicate).ToList();
                            listener.UpdateProgressAndStatus(downloadItems, true, true);
                        }
                    }
                    else
                    {
                        // The ended loop frees its slot, so a later download of the same mix (a
                        // refresh) is polled again.
                        lock (_lock)
                        {
                            WrapperRunnable queued;
                            // The slot is removed only if it still holds this loop, so a newer
                            // loop queued under the same hash code after a cancel is left in
                            // place.
                            if (_queue.TryGetValue(download.GetHashCode(), out queued) && queued == operation)
                            {
                                _queue.Remove(download.GetHashCode());
                            }
                        }
                        return;
                    }

                    // Blocks the pool thread between polls; with the default 1000 ms interval,
                    // each loop polls about once a second.
                    Thread.Sleep(_timeInterval);
                }
            });
            return operation;
        }

        /// <summary>
        /// Every call schedules another delayed Run, and only the latest one is kept in _futureTask
        /// for Stop to cancel. Extra Runs skip loops that are already marked Running.
        /// </summary>
        private void Start()
        {
            lock (_runningLock)
            {
                if (!_isRunning)
                {
                    _isRunning = true;
                }
                _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
            }
        }

        private void Stop()
        {
            lock (_runningLock)
            {
                if (_isRunning)
                {
                    _futureTask.Cancel(true);
                    _futureTask.Dispose();
                    _isRunning = false;
                }
            }
        }
    }
}
