/*
 * Keeps a local list of downloads alongside an IDownloadManager that performs the transfers, and
 * relays the manager's progress and completion events to registered listeners. Queueing, retrying
 * and dequeuing update the manager first and then the local list, which is guarded by _lockQueue.
 * Readers get a lazily rebuilt copy of that list, so filter predicates run on the copy outside the
 * lock. Each listener supplies its own predicate for every event, and the filtered copy is what it
 * receives as a progress update. Listeners are kept unique by runtime type under a separate lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Download
{
    public class Downloader : IDownloader
    {
        /// <summary>
        /// The list of queued downloads. It is changed only in InternalEnqueue and InternalDequeue,
        /// under _lockQueue, and each change sets _needRefreshQueue.
        /// </summary>
        private readonly List<IDownload> _queue = new List<IDownload>();
        private readonly object _lockQueue = new object();
        /// <summary>
        /// Guards _listeners only. Registering listeners therefore takes a different lock from
        /// queue work.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly IFileOperations _fileOperations;
        private readonly List<IDownloadingListener> _listeners;
        /// <summary>
        /// Read-only view over _listeners. The public Listeners property shows later registrations
        /// but cannot be used to add or remove listeners.
        /// </summary>
        private readonly IReadOnlyCollection<IDownloadingListener> _readonlyListeners;
        private IDownloadManager _downloadManager;
        /// <summary>
        /// Copy of _queue handed out by GetDownloads. It is rebuilt on the next read after
        /// _needRefreshQueue is set. For example, after one of three items is dequeued, the next
        /// read copies the remaining two.
        /// </summary>
        private List<IDownload> _queueSnapshot;
        private bool _needRefreshQueue;

        public Downloader(IFileOperations fileOperations, IDownloadManager downloadManager)
        {
            _fileOperations = fileOperations;

            _downloadManager = downloadManager;
            // Both manager events are subscribed once, here. Their handlers pass each event on to
            // every registered listener.
            _downloadManager.DownloadComplete += OnDownloadComplete;
            _downloadManager.UpdateProgressAndStatus += OnUpdateProgressAndStatus;

            _queue = new List<IDownload>();
            _listeners = new List<IDownloadingListener>();
            _readonlyListeners = new ReadOnlyCollection<IDownloadingListener>(_listeners);
        }

        public IReadOnlyCollection<IDownloadingListener> Listeners
        {
            get { return _readonlyListeners; }
        }

        /// <summary>
        /// Deletes all downloads from the queue which return <c>true</c> for the supplied <paramref name="predicate"/>
        /// </summary>
        /// <param name="predicate">A predicate which returns <c>true</c> for queued downloads where they meet a certain criteria</param>
        public Task CleanQueueAsync(Func<IDownload, bool> predicate)
        {
            var toRemove = GetDownloads(predicate).ToArray();
            if (toRemove.Any())
            {
                // The removal runs synchronously inside DequeueDownloadAsync, so the queue is
                // already cleaned by the time this method returns.
                DequeueDownloadAsync(toRemove);
            }

            return TaskUtility.NoOperation();
        }

        public Task DequeueDownloadAsync(params IDownload[] downloads)
        {
            // The manager drops the downloads first. Then each download is matched locally by Id,
            // and listeners get OnQueueChanged once for every passed download, whether or not it
            // was found.
            _downloadManager.Remove(downloads);

            foreach (var d in downloads)
            {
                InternalDequeue(d);
            }

            return TaskUtility.NoOperation();
        }

        public IEnumerable<IDownload> GetDownloads(Func<IDownload, bool> predicate = null)
        {
            // We need to make sure that we don't lock the queue while calling predicate to avoid a lockup
            lock (_lockQueue)
            {
                if (_needRefreshQueue || _queueSnapshot == null)
                {
                    _queueSnapshot = new List<IDownload>(_queue);
                    _needRefreshQueue = false;
                }
            }

            if (predicate != null)
            {
                // The predicate runs on the snapshot, and the matches are copied into a new list
                // for the caller.
                var query = _queueSnapshot.Where(predicate);
                return query != null ? query.ToList() : new List<IDownload>();
            }                
                
            // With no predicate, the cached snapshot list itself is returned, so callers share
            // that one instance until the next rebuild.
            return _queueSnapshot;
        }

        public Task QueueDownloadAsync(params IDownload[] downloads)
        {
            foreach (var d in downloads)
            {
                InternalEnqueue(d);
            }

            // Every passed download goes to the manager, including ones InternalEnqueue
            // marked Complete and did not add to the queue.
            _downloadManager.ExecuteQueue(downloads);

            return TaskUtility.NoOperation();
        }

        public Task RetryDownloadAsync(params IDownload[] downloads)
        {
            _downloadManager.Remove(downloads);
            _needRefreshQueue = true;

            foreach (IDownload d in downloads)
            {
                // The queued item is matched by DestinationPath only. A passed download with no
                // queued match is still removed and executed, but no new id is stored for it.
                IDownload download = _queue.FirstOrDefault(q => q.DestinationPath == d.DestinationPath);
                if (download != null)
                {
                    // The underlying download implementation may produce a new download id which we need to store.
                    download.Id = _downloadManager.Enqueue(d);
                }
            }

            _downloadManager.ExecuteQueue(downloads);

            return TaskUtility.NoOperation();
        }

        public void RegisterDownloadListener(IDownloadingListener downloadingListener)
        {
            lock (_lockObject)
            {
                // Listeners are unique by exact runtime type. A second instance of a type that is
                // already registered is ignored and only logged.
                if (_listeners.FirstOrDefault(item => item.GetType() == downloadingListener.GetType()) == null)
                {
                    _listeners.Add(downloadingListener);
                }
                else
                {
                    Logger.Info(this, "Listener already exists in collection");
                }
            }            
        }

        Task IDownloader.RestoreQueueAsync()
        {
            return TaskUtility.NoOperation();
        }

        Task IDownloader.SaveQueueAsync()
        {
            return TaskUtility.NoOperation();
        }

        public void UnregisterDownloadListener(Type downloadingListenerType)
        {
            lock(_lockObject)
            {
                // Matching uses exact type equality, so passing a base type does not remove a
                // listener of a derived type.
                var listener = _listeners.FirstOrDefault(item => item.GetType() == downloadingListenerType);

                if(listener != null)
                {
                    _listeners.Remove(listener);
                }
            }
        }

        private bool CanAddToQueue(IDownload download)
        {
            // A download is allowed only when no file exists yet at its DownloadPath and no queued
            // item shares either its DownloadPath or its DestinationPath.
            return !_fileOperations.ExistsAsync(download.DownloadPath).Result &&
                   _queue.FirstOrDefault(item => item.DownloadPath == download.DownloadPath || item.DestinationPath == download.DestinationPath) == null;
        }

        private bool IsRetry(IDownload download)
        {
            // True when a queued item shares either path with the download, is Pending and has
            // been retried at least once.
            return _queue.FirstOrDefault(
                item => 
                    (item.DownloadPath == download.DownloadPath || item.DestinationPath == download.DestinationPath) && (item.DownloadStatus == DownloadStatus.Pending && item.RetryCount > 0)) != null;
        }

        private void InternalDequeue(IDownload download)
        {
            lock (_lockQueue)
            {
                // Matches by the Id the manager assigned at enqueue or retry.
                var queuedDownload = _queue.FirstOrDefault(item => item.Id == download.Id);
                if (queuedDownload != null)
                {
                    _queue.Remove(queuedDownload);
                    _needRefreshQueue = true;
                }
            }

            // Fired after the lock is released, and fired even when no queued item matched.
            OnQueueChanged();
        }

        private void InternalEnqueue(IDownload download)
        {
            lock (_lockQueue)
            {
                if (CanAddToQueue(download))
                {
                    // The manager's id is stored before the download is added, because
                    // InternalDequeue later finds queued items by this Id.
                    download.Id = _downloadManager.Enqueue(download);
                    _queue.Add(download);
                    _needRefreshQueue = true;
                }
                else
                {
                    // A rejected download is reported as finished, with status Complete and full
                    // progress. This happens, for example, when its file already exists at
                    // DownloadPath.
                    download.DownloadStatus = DownloadStatus.Complete;
                    download.Progress = 1.0;
                }
            }
        }

        private void OnUpdateProgressAndStatus(object sender, IDownload download)
        {
            foreach (var listener in Listeners)
            {
                UpdateProgressOfListenerWithPredicate(listener, download);
            }
        }

        private void OnDownloadComplete(object sender, IDownload download)
        {
            foreach (var listener in Listeners)
            {
                // Each listener hears that the download finished before its filtered progress list
                // is refreshed.
                listener.OnDownloadFinished(download);
                UpdateProgressOfListenerWithPredicate(listener, download);
            }
        }

        private void OnQueueChanged()
        {
            foreach (var listener in Listeners)
            {
                listener.OnQueueChanged();
            }
        }

        private void UpdateProgressOfListenerWithPredicate(IDownloadingListener listener, IDownload download)
        {
            // The listener builds a predicate from the download that raised the event. The
            // snapshot items that predicate selects are passed on as a new list.
            var predicate = listener.GetDownloadsPredicate(download);
            listener.UpdateProgressAndStatus(GetDownloads(predicate).ToList(), true, true);
        }
    }
}
