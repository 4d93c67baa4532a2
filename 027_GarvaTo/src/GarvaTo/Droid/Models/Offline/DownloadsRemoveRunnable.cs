/*
 * Removes downloads from Android's DownloadManager and deletes their files, retrying on a timer.
 * PostOperation adds downloads to a pending set and starts one delayed Run on the shared executor.
 * Each Run makes one pass over that set and, while anything is left, schedules itself again, so
 * the chain ends on its own once the set is empty. _lock guards the two dictionaries, and
 * _runningLock guards the running flag and the future.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Java.Lang;
using Java.Util.Concurrent;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Download;
using Thread = Java.Lang.Thread;
using IRunnable = Java.Lang.IRunnable;

namespace GarvaTo.Droid.Models.Offline
{
    public class DownloadsRemoveRunnable : Java.Lang.Object, IRunnable
    {
        /// <summary>
        /// A pending download is dropped once its pass count reaches this value. With the default
        /// 2000 ms interval, a file that never appears is given up after 15 passes, about 30
        /// seconds.
        /// </summary>
        private const int MaximumGeneration = 15;

        private readonly DownloadManager _downloadManager;
        
        private readonly Dictionary<long, IDownload> _downloads = new Dictionary<long, IDownload>();
        
        /// <summary>
        /// Counts the passes made for each download id. Entries stay here after their download
        /// leaves the set, and a new post resets the count to 0.
        /// </summary>
        private readonly Dictionary<long, int> _generations = new Dictionary<long, int>();
        
        private readonly object _lock = new object();
        
        private readonly ScheduledThreadPoolExecutor _periodicExecutor;
        
        private readonly object _runningLock = new object();

        private readonly long _timeInterval;

        private IFileOperations _fileOperations;
        
        private IFuture _futureTask;

        private bool _isRunning;

        public DownloadsRemoveRunnable(Context context,
            ScheduledThreadPoolExecutor periodicExecutor,
            IFileOperations fileOperations,
            long timeIntervalMiliseconds = 2000)
        {
            _downloadManager = (DownloadManager)context.GetSystemService(Context.DownloadService);
            _fileOperations = fileOperations;
            _periodicExecutor = periodicExecutor;
            _timeInterval = timeIntervalMiliseconds;
        }

        public void PostOperation(params IDownload[] download)
        {
            lock (_lock)
            {
                // Ids that are already pending are skipped, so posting the same download twice
                // keeps its current pass count.
                foreach (var item in download.Where(item => !_downloads.ContainsKey(item.Id)))
                {
                    _downloads.Add(item.Id, item);
                    _generations[item.Id] = 0;
                }
            }

            Start();
        }

        public void Run()
        {
            lock (_lock)
            {
                foreach (var item in _downloads)
                {
                    _downloadManager.Remove(new[] { item.Value.Id });

                    // The file check blocks until it completes. A found file is deleted without
                    // waiting, and its count jumps to the maximum so the download leaves the set
                    // on this same pass.
                    if (_fileOperations.ExistsAsync(item.Value.DownloadPath).Result)
                    {
                        _fileOperations.DeleteAsync(item.Value.DownloadPath);
                        _generations[item.Key] = MaximumGeneration;
                    }
                    else
                    {
                        _generations[item.Key] = _generations[item.Key] + 1;
                    }
                }

                // Matches on equality, which is enough because a count is never raised past the
                // maximum.
                foreach (var generation in _generations.Where(item => item.Value == MaximumGeneration))
                {
                    _downloads.Remove(generation.Key);
                }
            }

            if (_downloads.Count == 0)
            {
                Stop();
                return;
            }

            // Scheduling this same object again turns the one-shot schedule into a repeating loop
            // for as long as work remains.
            lock (_runningLock)
            {
                _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
            }
        }

        private void Start()
        {
            lock (_runningLock)
            {
                // The flag keeps a second post from starting a parallel chain; only the first post
                // after Stop schedules a Run.
                if (!_isRunning)
                {
                    _isRunning = true;
                    _futureTask = _periodicExecutor.Schedule(this, _timeInterval, TimeUnit.Milliseconds);
                }
            }
        }

        /// <summary>
        /// Cancels the pending future and clears the flag, so that the next PostOperation starts a
        /// new chain.
        /// </summary>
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
