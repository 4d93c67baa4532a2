/*
 * Keeps an in-memory queue of audio downloads that is backed by the Android system download
 * service and by the music database. Enqueue, retry and dequeue calls pass each item through
 * InternalEnqueue or InternalDequeue. Under _lockQueue, these submit or cancel system requests,
 * save or delete the database record and flag the queue as changed. GetDownloads then serves a
 * snapshot that it rebuilds only after such a change. Queue and dequeue calls also report the
 * batch through ExecuteDownloaderOperation on the context. Listeners are kept separately under
 * _lockObject, with at most one per runtime type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Java.IO;
using GarvaTo.Droid.Extensions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Download;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Droid.Models.Offline
{
    internal class Downloader : IDownloader
    {
        private readonly Context _context;
        private readonly IMusicDataContext _dataContext;
        private readonly DownloadManager _downloadManager;
        private readonly IFileOperations _fileOperations;
        private readonly List<IDownloadingListener> _listeners;
        /// <summary>
        /// Taken around listener changes, so registering a listener does not contend with queue
        /// operations.
        /// </summary>
        private readonly object _lockObject = new object();
        /// <summary>
        /// Taken around every change to _queue and around the rebuild of the snapshot.
        /// </summary>
        private readonly object _lockQueue = new object();
        private readonly List<IDownload> _queue;
        private readonly IReadOnlyCollection<IDownloadingListener> _readonlyListeners;
        /// <summary>
        /// Snapshot of _queue that is handed to callers. Each rebuild replaces it with a new list,
        /// so a list that was already returned keeps its contents.
        /// </summary>
        private List<IDownload> _copy;
        /// <summary>
        /// Set by every queue change, so that the next GetDownloads call rebuilds _copy.
        /// </summary>
        private bool _needRefreshQueue;
        
        public Downloader(Context context, IMusicDataContext dataContext, IFileOperations fileOperations)
        {
            _context = context;
            _dataContext = dataContext;
            _fileOperations = fileOperations;
            // The system download service is looked up by its service name and cast. All requests
            // go through this one instance.
            _downloadManager = (DownloadManager)context.GetSystemService("download");
            _queue = new List<IDownload>();
            _listeners = new List<IDownloadingListener>();
            // Read-only view over the live list, so Listeners reflects later registrations without
            // exposing Add or Remove.
            _readonlyListeners = new ReadOnlyCollection<IDownloadingListener>(_listeners);
        }

        #region IDownloader

        public IReadOnlyCollection<IDownloadingListener> Listeners
        {
            get { return _readonlyListeners; }
        }

        public Task CleanQueueAsync(Func<IDownload, bool> predicate)
        {
            IDownload[] downloads = GetDownloads(predicate).ToArray();
            // Nothing is dequeued when no download matches.
            if (downloads.Length > 0)
            {
                DequeueDownloadAsync(downloads);
            }
            return TaskUtility.NoOperation();
        }

        public Task DequeueDownloadAsync(params IDownload[] downloads)
        {
            // System requests are cancelled by id before the local records are removed, while each
            // item still carries the id it was enqueued with.
            _downloadManager.Remove(downloads.Select(item => item.Id).ToArray());
            _context.ExecuteDownloaderOperation(DownloaderActionType.Dequeue, downloads);

            foreach (IDownload item in downloads)
            {
                // Only items whose Id matches a queued download are removed. Unknown ids are
                // skipped.
                InternalDequeue(item);
            }

            return TaskUtility.NoOperation();
        }

        public IEnumerable<IDownload> GetDownloads(Func<IDownload, bool> predicate = null)
        {
            lock (_lockQueue)
            {
                // The snapshot is built on the first call and after any queue change. Otherwise
                // the same list instance is returned. Example: QueueDownloadAsync adds an item and
                // sets the flag; the next call copies the queue and clears the flag; a third call
                // with no change in between gets that same copy back.
                if (_needRefreshQueue || _copy == null)
                {
                    _copy = new List<IDownload>(_queue);
                    _needRefreshQueue = false;
                }
            }

            // With a predicate, the filtered items are copied into a new list, so the caller gets
            // a list that is separate from the shared snapshot.
            if (predicate != null)
            {
                IEnumerable<IDownload> downloads = _copy.Where(predicate);
                if (downloads == null)
                    return new List<IDownload>();

                return downloads.ToList();
            }

            return _copy;
        }

        public Task QueueDownloadAsync(params IDownload[] downloads)
        {
            // Each item is checked and submitted on its own. An item that cannot be added is
            // marked finished instead of being queued.
            foreach (IDownload item in downloads)
            {
                InternalEnqueue(item);
            }
            // The whole batch is reported, including items that InternalEnqueue marked finished
            // rather than queued.
            _context.ExecuteDownloaderOperation(DownloaderActionType.Queue, downloads);

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Downloads already in the queue are handed to the system download service again; each
        /// gets the new id it returns. Downloads not in the queue are queued as new ones.
        /// </summary>
        public Task RetryDownloadAsync(params IDownload[] downloads)
        {
            // Every given id is cancelled in the system service up front, for queued and new items
            // alike.
            _downloadManager.Remove(downloads.Select(item => item.Id).ToArray());

            var newDownloads = new List<IDownload>();
            foreach (IDownload item in downloads)
            {
                lock (_lockQueue)
                {
                    // Matched by DownloadPath rather than Id, because the id of the earlier system
                    // request is replaced below.
                    IDownload queued = _queue.FirstOrDefault(q => q.DownloadPath == item.DownloadPath);
                    if (queued == null)
                    {
                        newDownloads.Add(item);
                        continue;
                    }

                    // The request settings match InternalEnqueue: the destination is the full path
                    // built from DownloadPath, roaming is off, mobile or Wi-Fi is allowed, and
                    // there is no notification and no entry in the Downloads UI.
                    using (var request = new DownloadManager.Request(Android.Net.Uri.Parse(item.Uri.ToString())))
                    {
                        request.SetDestinationUri(Android.Net.Uri.FromFile(new File(GarvaTo.Droid.BackgroundAudio.Extensions.ApplicationContextExtensions.CreateFullFilePathFromFileName(_context, item.DownloadPath))));
                        request.SetAllowedOverRoaming(false);
                        request.SetAllowedNetworkTypes(DownloadNetwork.Mobile | DownloadNetwork.Wifi);
                        request.SetNotificationVisibility(DownloadVisibility.Hidden);
                        request.SetVisibleInDownloadsUi(false);
                        queued.Id = _downloadManager.Enqueue(request);
                    }

                    // The retried entry is reset to Pending and saved with its new id. The flag
                    // makes the next GetDownloads rebuild its snapshot.
                    queued.DownloadStatus = GarvaTo.Features.Download.DownloadStatus.Pending;
                    queued.SaveToDatabase(_dataContext);
                    _needRefreshQueue = true;
                }
            }

            // Items that were not found in the queue go through the normal enqueue checks after
            // the loop, so an existing file or a duplicate path still stops them.
            foreach (IDownload item in newDownloads)
            {
                InternalEnqueue(item);
            }

            _context.ExecuteDownloaderOperation(DownloaderActionType.Queue, downloads);
            return TaskUtility.NoOperation();
        }

        public void RegisterDownloadListener(IDownloadingListener downloadingListener)
        {
            lock (_lockObject)
            {
                // Uniqueness is by runtime type, not by instance: a second listener of the same
                // class throws even if it is a different object.
                IDownloadingListener registeredListener =
                    _listeners.FirstOrDefault(item => item.GetType() == downloadingListener.GetType());

                if (registeredListener != null)
                {
                    throw new Exception("Listener already exists in collection");
                }

                _listeners.Add(downloadingListener);
            }
        }

        public Task RestoreQueueAsync()
        {
            return TaskUtility.NoOperation();
        }

        public Task SaveQueueAsync()
        {
            return TaskUtility.NoOperation();
        }

        public void UnregisterDownloadListener(Type downloadingListenerType)
        {
            lock (_lockObject)
            {
                // Removal is by type, which matches registration allowing one listener per type. A
                // type that was never registered is ignored.
                IDownloadingListener downloadingListener =
                    _listeners.FirstOrDefault(item => item.GetType() == downloadingListenerType);
                if (downloadingListener != null)
                {
                    _listeners.Remove(downloadingListener);
                }
            }
        }

        #endregion

        /// <summary>
        /// True only when no file exists yet at DownloadPath and no queued item shares its
        /// DownloadPath or DestinationPath. The file check blocks on the Result of the asynchronous
        /// call.
        /// </summary>
        private bool CanAddToQueue(IDownload download)
        {
            return ! _fileOperations.ExistsAsync(download.DownloadPath).Result &&
                   _queue.FirstOrDefault(item => item.DownloadPath == download.DownloadPath || item.DestinationPath == download.DestinationPath) == null;
        }
        
        private void InternalDequeue(IDownload download)
        {
            lock (_lockQueue)
            {
                // The lookup is by system request Id, so the caller's item must carry the id that
                // was assigned at enqueue time.
                IDownload existingDownload = _queue.FirstOrDefault(item => item.Id == download.Id);
                if (existingDownload != null)
                {
                    // The database record and the queue entry are dropped together under the lock.
                    existingDownload.RemoveFromDatabase(_dataContext);
                    _queue.Remove(existingDownload);
                    _needRefreshQueue = true;
                }
            }
        }

        private void InternalEnqueue(IDownload download)
        {
            lock (_lockQueue)
            {
                if (CanAddToQueue(download))
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(download.Uri.ToString());
                    using (var request = new DownloadManager.Request(uri))
                    {
                        request.SetDestinationUri(Android.Net.Uri.FromFile(new File(GarvaTo.Droid.BackgroundAudio.Extensions.ApplicationContextExtensions.CreateFullFilePathFromFileName(_context, download.DownloadPath))));
                        request.SetAllowedOverRoaming(false);
                        request.SetAllowedNetworkTypes(DownloadNetwork.Mobile | DownloadNetwork.Wifi);
                        request.SetNotificationVisibility(DownloadVisibility.Hidden);
                        request.SetVisibleInDownloadsUi(false);
                        // The id returned by the system service is written back to the item. Later
                        // cancel and dequeue calls rely on it.
                        download.Id = _downloadManager.Enqueue(request);
                    }
                    download.SaveToDatabase(_dataContext);
                    _queue.Add(download);
                    _needRefreshQueue = true;
                }
                else
                {
                    // A rejected item is reported as already complete with Progress 1, whether the
                    // file exists or another queued item uses the same path.
                    download.DownloadStatus = GarvaTo.Features.Download.DownloadStatus.DownloadFinished;
                    download.Progress = 1;
                }
            }
        }

    }
}
