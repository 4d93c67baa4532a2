/*
 * Queues downloads with the platform DownloadManager, keeps an in-memory list of active downloads
 * mirrored into the data context, and forwards each queue and dequeue to DownloaderService through
 * ExecuteDownloaderOperation. _lockQueue guards _queue and the dirty flag. GetDownloads hands out
 * a snapshot copy that is rebuilt only after a change marks the queue dirty. _lockObject
 * separately guards the listener list, which callers see only through a read-only wrapper. Restore
 * and save are no-ops that return a completed task.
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
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.RadioData;

namespace Nokia.Music.Client.Droid.Models.Offline
{
    internal class Downloader : IDownloader
    {
        private readonly object _lockObject = new object();
        private readonly object _lockQueue = new object();
        private readonly Context _context;
        private readonly IMusicDataContext _dataContext;
        private readonly DownloadManager _downloadManager;
        private readonly IFileOperations _fileOperations;
        private readonly List<IDownloadingListener> _listeners;
        private readonly List<IDownload> _queue;
        private readonly IReadOnlyCollection<IDownloadingListener> _readonlyListeners;
        /// <summary>
        /// Snapshot returned by GetDownloads. It is replaced, never modified, so earlier callers
        /// keep the list they were given.
        /// </summary>
        private List<IDownload> _copy;
        /// <summary>
        /// Set by every enqueue or dequeue so the next GetDownloads rebuilds _copy.
        /// </summary>
        private bool _needRefreshQueue;

        public Downloader(Context context, IMusicDataContext dataContext, IFileOperations fileOperations)
        {
            _context = context;
            _dataContext = dataContext;
            _fileOperations = fileOperations;
            _downloadManager = (DownloadManager)context.GetSystemService("download");
            _queue = new List<IDownload>();
            _listeners = new List<IDownloadingListener>();
            _readonlyListeners = new ReadOnlyCollection<IDownloadingListener>(_listeners);
        }

        public IReadOnlyCollection<IDownloadingListener> Listeners
        {
            get { return _readonlyListeners; }
        }

        /// <summary>
        /// Matching downloads are removed through DequeueDownloadAsync, and nothing happens when
        /// none match.
        /// </summary>
        public Task CleanQueueAsync(Func<IDownload, bool> predicate)
        {
            var downloads = GetDownloads(predicate).ToArray();

            if (downloads.Length > 0)
            {
                DequeueDownloadAsync(downloads);
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Removes the ids from DownloadManager, tells the service, then drops each item from the
        /// queue and the database. Items not in the queue are still sent to DownloadManager and the
        /// service.
        /// </summary>
        public Task DequeueDownloadAsync(params IDownload[] downloads)
        {
            _downloadManager.Remove(downloads.Select(item => item.Id).ToArray());
            _context.ExecuteDownloaderOperation(DownloaderActionType.Dequeue, downloads);

            foreach (var item in downloads)
            {
                InternalDequeue(item);
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Without a predicate this returns the shared snapshot itself; with one, it returns a new
        /// filtered list.
        /// </summary>
        public IEnumerable<IDownload> GetDownloads(Func<IDownload, bool> predicate = null)
        {
            lock (_lockQueue)
            {
                if (_needRefreshQueue || _copy == null)
                {
                    _copy = new List<IDownload>(_queue);
                    _needRefreshQueue = false;
                }
            }

            if (predicate != null)
            {
                var returnValue = _copy.Where(predicate);
                if (returnValue == null)
                {
                    return new List<IDownload>();
                }

                return returnValue.ToList();
            }

            return _copy;
        }

        public Task QueueDownloadAsync(params IDownload[] downloads)
        {
            foreach (var item in downloads)
            {
                if (item.Uri.ToString() != "file://dummy.jpg/")
                {
                    InternalEnqueue(item);
                }
            }

            _context.ExecuteDownloaderOperation(DownloaderActionType.Queue, downloads);

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Only one listener per concrete type is allowed, and a second of the same type throws.
        /// </summary>
        public void RegisterDownloadListener(IDownloadingListener downloadingListener)
        {
            lock (_lockObject)
            {
                var existingListener = _listeners.FirstOrDefault(item => item.GetType() == downloadingListener.GetType());
                if (existingListener != null)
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

        /// <summary>
        /// Removes the first listener whose exact runtime type matches. Subclasses do not match.
        /// </summary>
        public void UnregisterDownloadListener(Type downloadingListenerType)
        {
            lock (_lockObject)
            {
                var downloadingListener =
                    _listeners.FirstOrDefault(item => item.GetType() == downloadingListenerType);
                if (downloadingListener != null)
                {
                    _listeners.Remove(downloadingListener);
                }
            }
        }

        /// <summary>
        /// Blocks on the file check. It rejects a download whose file already exists, or whose
        /// download or destination path is already in the queue.
        /// </summary>
        private bool CanAddToQueue(IDownload download)
        {
            bool exists = _fileOperations.ExistsAsync(download.DownloadPath).Result;
            return !exists && _queue.FirstOrDefault(item => item.DownloadPath == download.DownloadPath ||
                                                            item.DestinationPath == download.DestinationPath) == null;
        }

        private void InternalDequeue(IDownload download)
        {
            lock (_lockQueue)
            {
                var existingDownload = _queue.FirstOrDefault(item => item.Id == download.Id);
                if (existingDownload != null)
                {
                    existingDownload.RemoveFromDatabase(_dataContext);
                    _queue.Remove(existingDownload);
                    _needRefreshQueue = true;
                }
            }
        }

        /// <summary>
        /// Called with the queue lock held throughout, so the duplicate check and the add are
        /// atomic for other callers of InternalEnqueue.
        /// </summary>
        private void InternalEnqueue(IDownload download)
        {
            lock (_lockQueue)
            {
                if (CanAddToQueue(download))
                {
                    // The Uri is converted through its string form to the Android Uri type that
                    // DownloadManager.Request needs.
                    var downloadUri = Android.Net.Uri.Parse(download.Uri.ToString());
                    using (var request = new DownloadManager.Request(downloadUri))
                    {
                        request.SetDestinationUri(Android.Net.Uri.FromFile(new File(download.DownloadPath)));
                        request.SetAllowedOverRoaming(false);
                        request.SetAllowedNetworkTypes(DownloadNetwork.Mobile | DownloadNetwork.Wifi);
                        request.SetNotificationVisibility(DownloadVisibility.Hidden);
                        request.SetShowRunningNotification(false);
                        request.SetVisibleInDownloadsUi(false);

                        // The id DownloadManager assigns becomes the download's Id, which
                        // InternalDequeue and DequeueDownloadAsync later match on.
                        long id = _downloadManager.Enqueue(request);
                        download.Id = id;
                    }

                    // The item is saved only after it has an Id.
                    download.SaveToDatabase(_dataContext);
                    _queue.Add(download);
                    _needRefreshQueue = true;
                }
                else
                {
                    // Rejected items, whether the file exists or the item is a queue duplicate,
                    // are marked Downloaded with full progress instead of being queued.
                    download.DownloadStatus = Nokia.Music.Features.Download.DownloadStatus.Downloaded;
                    download.Progress = 1;
                }
            }
        }
    }
}
