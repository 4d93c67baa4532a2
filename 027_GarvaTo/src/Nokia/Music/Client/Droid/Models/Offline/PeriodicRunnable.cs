/*
 * Polls the system download manager for the progress and status of in-app downloads and reports
 * them to listeners, merging requests that arrive within one interval. PostOperation turns a
 * listener's predicate into a work item stored under the download's hash code, replacing any
 * pending one, and schedules Run on the shared periodic executor. Run hands every pending item to
 * a private four-thread pool and empties the queue. Each item queries the download manager, writes
 * status and progress onto the matching downloads and notifies the listener. CancelOperation drops
 * pending items, and CancelAll also shuts the pool down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Java.Lang;
using Java.Util.Concurrent;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Client.Droid.Extensions;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    public class PeriodicRunnable : Java.Lang.Object, IRunnable
    {
        private readonly object _lock = new object();
        private readonly object _runningLock = new object();

        /// <summary>
        /// Pending work keyed by IDownload.GetHashCode, so a newer post for the same download
        /// replaces the older one before it runs.
        /// </summary>
        private readonly Dictionary<int, IRunnable> _queue = new Dictionary<int, IRunnable>();

        private readonly global::Android.App.DownloadManager _downloadManager;
        private readonly IDownloader _downloader;
        private readonly ScheduledThreadPoolExecutor _executor;
        private readonly ScheduledThreadPoolExecutor _periodicExecutor;
        private readonly long _timeInterval;
        private IFuture _futureTask;
        private bool _isRunning;

        public PeriodicRunnable(Context context, ScheduledThreadPoolExecutor periodicExecutor, IDownloader downloader, long timeIntervalMiliseconds = 1000)
        {
            _downloadManager = (global::Android.App.DownloadManager)context.GetSystemService(Context.DownloadService);
            _downloader = downloader;
            _periodicExecutor = periodicExecutor;
            // Four core threads run the polling work, so Run itself only dispatches.
            _executor = new ScheduledThreadPoolExecutor(4);
            _timeInterval = timeIntervalMiliseconds;
        }

        public void CancelAll()
        {
            Stop();

            lock (_lock)
            {                
                _queue.Clear();
            }
            // ShutdownNow is final: the pool rejects later Execute calls, so this instance cannot
            // poll again.
            _executor.ShutdownNow();
        }

        public void CancelOperation(params IDownload[] download)
        {
            lock (_lock)
            {
                foreach (var item in download)
                {
                    // Only items still queued are removed; work already passed to the pool keeps
                    // running.
                    var codeId = item.GetHashCode();

                    if (_queue.ContainsKey(codeId))
                    {
                        _queue.Remove(codeId);
                    }
                }
            }
        }

        public void PostOperation(IDownload download, IDownloadingListener listener)
        {
            var currentIdCode = download.GetHashCode();
            // The predicate is taken now, but the downloads it selects are looked up only when the
            // work item runs.
            var predicate = listener.GetDownloadsPredicate(download);
            var runnable = GetOperation(predicate, listener);

            lock (_lock)
            {
                if (_queue.ContainsKey(currentIdCode))
                {
                    _queue[currentIdCode] = runnable;
                }
                else
                {
                    _queue.Add(currentIdCode, runnable);
                }
            }

            // Start schedules a new Run on every post and overwrites _futureTask, so several Runs
            // may be pending; each drains whatever is queued at that moment.
            Start();
        }

        public void Run()
        {
            lock (_lock)
            {
                foreach (var item in _queue)
                {
                    // Execute only queues the item on the pool, so the queue lock is held for
                    // dispatch, not for the queries.
                    _executor.Execute(item.Value);
                }

                _queue.Clear();

                // Stopped under the queue lock, so a later post's fresh run is not cancelled.
                Stop();
            }
        }

        private IRunnable GetOperation(Func<IDownload, bool> predicate, IDownloadingListener listener)
        {
            return new WrapperRunnable(
                () =>                 
                    {
                        // A null predicate makes the work item do nothing, including no listener
                        // call.
                        if (predicate != null)
                        {
                            var downloads = _downloader.GetDownloads(predicate).ToList();

                            if (downloads.Any())
                            {
                                using (var query = new global::Android.App.DownloadManager.Query())
                                {
                                    // One query filtered by all matching ids returns a row for
                                    // each of those downloads the manager still knows.
                                    query.SetFilterById(downloads.Select(item => item.Id).ToArray());

                                    using (var cursor = _downloadManager.InvokeQuery(query))
                                    {
                                        if (cursor.Count > 0)
                                        {
                                            cursor.MoveToFirst();

                                            var soFarColumn = cursor.GetColumnIndex(global::Android.App.DownloadManager.ColumnBytesSoFar);
                                            var totalColumn = cursor.GetColumnIndex(global::Android.App.DownloadManager.ColumnTotalSize);
                                            var statusColumn = cursor.GetColumnIndex(global::Android.App.DownloadManager.ColumnStatus);
                                            var reasonColumn = cursor.GetColumnIndex(global::Android.App.DownloadManager.ColumnReason);
                                            var idColumn = cursor.GetColumnIndex(global::Android.App.DownloadManager.ColumnId);

                                            while (!cursor.IsAfterLast)
                                            {
                                                // First throws if a row's id matches none of the
                                                // downloads.
                                                var downloadToUpdate = downloads.First(item => item.Id == cursor.GetLong(idColumn));

                                                float totalSize = cursor.GetLong(totalColumn);
                                                float soFar = cursor.GetLong(soFarColumn);

                                                downloadToUpdate.DownloadStatus = ((global::Android.App.DownloadStatus)cursor.GetInt(statusColumn)).ToDownloadStatus(cursor.GetInt(reasonColumn));
                                                // A failed download shows full progress. Otherwise
                                                // progress is soFar / totalSize, so 2,500,000 of
                                                // 10,000,000 bytes gives 0.25, and a total of zero
                                                // or less gives 0.
                                                downloadToUpdate.Progress = downloadToUpdate.IsFailed() ? 1f : (totalSize > 0f) ? soFar / totalSize : 0f;

                                                cursor.MoveToNext();
                                            }
                                        }

                                        cursor.Close();
                                    }
                                }

                                // The listener is told even when the cursor had no rows, and then
                                // gets the downloads' existing values.
                                listener.UpdateProgressAndStatus(downloads, true, true);
                            }
                        }
                    });
        }

        private void Start()
        {
            lock (_runningLock)
            {
                if (!_isRunning)
                {
                    _isRunning = true;
                }

                // Unlike DownloadsRemoveRunnable, this schedules a run whether or not one was
                // already pending.
                _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
            }
        }

        private void Stop()
        {
            lock (_runningLock)
            {
                if (_isRunning)
                {
                    // Cancels only the most recently scheduled future; earlier ones stay
                    // scheduled.
                    _futureTask.Cancel(true);
                    _futureTask.Dispose();
                    _isRunning = false;
                }
            }
        }
    }
}
