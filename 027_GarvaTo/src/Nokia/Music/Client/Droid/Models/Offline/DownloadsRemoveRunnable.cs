/*
 * Removes downloads from the system download manager and deletes their files, retrying on a timer
 * until each file is gone or a retry limit is reached. PostOperation registers downloads and
 * starts the timer. Each Run handles every registered download, drops the settled ones, then
 * either reschedules itself on the shared executor or stops when nothing is left. Two locks keep
 * the download tables apart from the scheduling state.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Java.Util.Concurrent;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Download;
using Java.Lang;
using System.Linq;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    public class DownloadsRemoveRunnable : Java.Lang.Object, IRunnable
    {
        /// <summary>
        /// Number of Run passes a download survives while its file is missing; at the default 2000
        /// ms interval that is about 30 seconds before it is dropped.
        /// </summary>
        private const int MaximumGeneration = 15;

        private readonly object _lock = new object();
        private readonly object _runningLock = new object();

        private readonly Dictionary<long, IDownload> _downloads = new Dictionary<long, IDownload>();
        /// <summary>
        /// Counts Run passes per download id; an entry that reaches MaximumGeneration is marked for
        /// removal.
        /// </summary>
        private readonly Dictionary<long, int> _generations = new Dictionary<long, int>();

        private readonly global::Android.App.DownloadManager _downloadManager;
        private readonly ScheduledThreadPoolExecutor _periodicExecutor;
        private readonly long _timeInterval;
        private IFileOperations _fileOperations;
        private IFuture _futureTask;
        private bool _isRunning;

        public DownloadsRemoveRunnable(Context context, ScheduledThreadPoolExecutor periodicExecutor, IFileOperations fileOperations, long timeIntervalMiliseconds = 2000)
        {
            _downloadManager = (global::Android.App.DownloadManager)context.GetSystemService(Context.DownloadService);
            _fileOperations = fileOperations;
            _periodicExecutor = periodicExecutor;
            _timeInterval = timeIntervalMiliseconds;
        }

        public void PostOperation(params IDownload[] download)
        {
            lock (_lock)
            {
                foreach (var item in download)
                {
                    // Dictionary.Add throws if the same id is posted again while it is still
                    // pending.
                    _downloads.Add(item.Id, item);
                    _generations.Add(item.Id, 0);
                }
            }

            Start();
        }

        public void Run()
        {
            lock (_lock)
            {
                foreach (var download in _downloads)
                {
                    _downloadManager.Remove(download.Value.Id);

                    // Blocks on the async existence check so the decision is made inside the lock.
                    if (_fileOperations.ExistsAsync(download.Value.DownloadPath).Result)
                    {
                        _fileOperations.DeleteAsync(download.Value.DownloadPath);
                        // Once the delete is issued the entry is finished, so its count jumps
                        // straight to the limit.
                        _generations[download.Key] = MaximumGeneration;
                    }
                    else
                    {
                        _generations[download.Key]++;
                    }
                }

                // ToList takes a snapshot of the matches so the dictionaries can be changed inside
                // the loop.
                foreach (var item in _generations.Where(item => item.Value == MaximumGeneration).ToList())
                {
                    _downloads.Remove(item.Key);
                    _generations.Remove(item.Key);
                }
            }

            lock (_runningLock)
            {
                if (_downloads.Count == 0)
                {
                    Stop();
                }
                else
                {
                    // Rescheduling here leaves _isRunning true, so Start will not queue a second
                    // chain while this one is alive.
                    _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
                }
            }
        }

        private void Start()
        {
            lock (_runningLock)
            {
                if (!_isRunning)
                {
                    _isRunning = true;

                    // Only the first call schedules a run; later runs are queued by Run itself.
                    _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
                }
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
