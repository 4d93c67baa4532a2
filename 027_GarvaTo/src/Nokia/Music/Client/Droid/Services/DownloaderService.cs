/*
 * An unbound Android service that watches files being written by the platform DownloadManager and
 * reports their progress and completion to the downloader's listeners. Each start intent is
 * handled on a thread-pool task by ProcessIntentAction. Queue attaches one FolderObserver per
 * target folder, Dequeue hands downloads to the removal runnable and detaches their observers, and
 * StatusChanged queries the DownloadManager for a final status. When a FolderObserver sees a
 * tracked file created, a DownloadsObserver is attached to that file, and its modify events feed
 * OnCalculateProgress, which posts progress through the PeriodicRunnable. The two observer
 * dictionaries are guarded by separate locks, and cursor queries are serialised by a third.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Java.IO;
using Java.Util.Concurrent;
using Nokia.Music.Client.Droid.Extensions;
using Nokia.Music.Client.Droid.Models.Offline;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Offline;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.CrossCore.IoC;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Types.Radio;

namespace Nokia.Music.Client.Droid.Services
{
    class DownloaderService : Android.App.Service
    {
        /// <summary>
        /// Serialises the DownloadManager cursor queries that status-change work runs on the
        /// executor.
        /// </summary>
        private readonly object _cursorLock = new object();
        /// <summary>
        /// Guards _folderObservers, which are keyed by folder path.
        /// </summary>
        private readonly object _folderLock = new object();
        /// <summary>
        /// Guards _downloadsObservers, which are keyed by download id.
        /// </summary>
        private readonly object _lock = new object();
        private NotificationManager _notificationManager;
        private DownloadManager _downloadManager;
        private Dictionary<long, DownloadsObserver> _downloadsObservers;
        private DownloadsRemoveRunnable _downloadsRemoveRunnable;
        private Dictionary<string, FolderObserver> _folderObservers;
        private PeriodicRunnable _periodicRunnable;
        private ScheduledThreadPoolExecutor _threadPoolExecutor;
        /// <summary>
        /// Snapshot of every known download id, retaken on each Queue or Dequeue intent;
        /// OnTaskRemoved removes these ids from the DownloadManager.
        /// </summary>
        private List<long> _downloadIds = new List<long>();
        /// <summary>
        /// Snapshot of the ids of offline mixes that were not yet finished, retaken on Queue and
        /// Dequeue when a mixes model is present.
        /// </summary>
        private List<int> _offlinemixesIds = new List<int>();

        private IOfflineMixesModel MixesModel { get; set; }

        private IDownloader Downloader { get; set; }

        private IFileOperations FileOperations { get; set; }

        /// <summary>
        /// For each id that has an observer, stops watching, unsubscribes OnCalculateProgress so a
        /// disposed observer raises no more progress, disposes it and drops it from the dictionary.
        /// Ids without an observer are skipped, so a second call for the same id does nothing.
        /// </summary>
        public void DetatchDownloadObserver(params long[] id)
        {
            lock (this._lock)
            {
                DownloadsObserver downloadObserver;

                foreach (long downloaderId in id)
                {
                    if (this._downloadsObservers.ContainsKey(downloaderId))
                    {
                        downloadObserver = this._downloadsObservers[downloaderId];
                        downloadObserver.StopWatching();
                        downloadObserver.CalculateProgress -= this.OnCalculateProgress;
                        downloadObserver.Dispose();

                        this._downloadsObservers.Remove(downloaderId);
                    }
                }
            }
        }

        /// <summary>
        /// Returning null means clients cannot bind to this service; it is driven only through
        /// start intents.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override void OnCreate()
        {
            MvxSimpleIoCContainer.Initialize();
            // If no IDownloader is registered yet, the offline dependencies are registered here so
            // that the Resolve calls below can succeed.
            if (!Mvx.CanResolve<IDownloader>())
            {
                new AndroidDependenciesRegister(this.ApplicationContext).RegisterForOffline();
            }
            else
            {
                this.MixesModel = Mvx.Resolve<IOfflineMixesModel>();
            }

            this._notificationManager = (NotificationManager)this.ApplicationContext.GetSystemService(NotificationService);
            this.Downloader = Mvx.Resolve<IDownloader>();
            this.FileOperations = Mvx.Resolve<IFileOperations>();
            // Four core threads are shared by the periodic progress posting, the delayed removals
            // and the status queries.
            this._threadPoolExecutor = new ScheduledThreadPoolExecutor(4);
            this._periodicRunnable = new PeriodicRunnable(this, this._threadPoolExecutor, this.Downloader, 1000);
            this._downloadsRemoveRunnable = new DownloadsRemoveRunnable(this, this._threadPoolExecutor, this.FileOperations, 2000);
            this._folderObservers = new Dictionary<string, FolderObserver>();
            this._downloadsObservers = new Dictionary<long, DownloadsObserver>();
            this._downloadManager = (DownloadManager)this.GetSystemService(DownloadService);

            base.OnCreate();
        }

        public override void OnDestroy()
        {
            // Observers are released first, then pending periodic posts are cancelled, and
            // ShutdownNow stops the executor by interrupting running tasks and dropping queued
            // ones.
            this.ReleaseResources();
            this._periodicRunnable.CancelAll();
            this._threadPoolExecutor.ShutdownNow();
            base.OnDestroy();
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // The work runs on a thread-pool task so OnStartCommand returns at once. NotSticky
            // means the system does not restart the service with a null intent after killing it.
            Task.Factory.StartNew(() => this.ProcessIntentAction(intent));
            return StartCommandResult.NotSticky;
        }

        public override void OnTaskRemoved(Intent rootIntent)
        {
            // When the user removes the app's task, every id captured by the last Queue or Dequeue
            // is removed from the DownloadManager, and all notifications are cleared before the
            // observers are released.
            if (this._downloadIds.Count > 0)
            {
                this._downloadManager.Remove(this._downloadIds.ToArray());
            }

            this._notificationManager.CancelAll();
            this.ReleaseResources();
            base.OnTaskRemoved(rootIntent);
        }

        private void AttachDownloadObserver(IDownload download)
        {
            lock (this._lock)
            {
                // Only one observer is kept per download id, so a repeated FileCreated for the
                // same path adds nothing.
                if (!this._downloadsObservers.ContainsKey(download.Id))
                {
                    var downloadObserver = new DownloadsObserver(download.Id, download.DownloadPath, FileObserverEvents.Modify);
                    downloadObserver.CalculateProgress += this.OnCalculateProgress;
                    this._downloadsObservers.Add(download.Id, downloadObserver);
                    downloadObserver.StartWatching();
                }
            }
        }

        private void AttachFolderObserver(params IDownload[] downloads)
        {
            lock (this._folderLock)
            {
                foreach (IDownload item in downloads)
                {
                    // The folder is the path up to its last separator, so /sdcard/Music/a.mp3
                    // gives /sdcard/Music. A path with no separator makes LastIndexOf return -1,
                    // and Substring then throws.
                    string folderPath = item.DownloadPath.Substring(0, item.DownloadPath.LastIndexOf(File.Separator, StringComparison.Ordinal));

                    // A single folder observer is shared by all downloads that target the same
                    // folder.
                    if (!this._folderObservers.ContainsKey(folderPath))
                    {
                        var folderObserver = new FolderObserver(folderPath, FileObserverEvents.Create);
                        folderObserver.FileCreated += this.OnFileCreated;
                        folderObserver.StartWatching();

                        this._folderObservers.Add(folderPath, folderObserver);
                    }
                }
            }
        }

        /// <summary>
        /// Posts progress to listeners; the status query runs only when canMoveFile is true, so
        /// progress events from OnCalculateProgress never reach the status query.
        /// </summary>
        private void CalculateProgressAndStatus(IDownload download, bool canMoveFile = false)
        {
            if (download != null)
            {
                // The query reads the single row for this id and maps its status and reason onto
                // the download. A finished download has its observer detached, its file move
                // started without waiting, and every listener notified.
                Action runnable = () =>
                {
                    lock (this._cursorLock)
                    {
                        using (DownloadManager.Query query = new DownloadManager.Query())
                        {
                            query.SetFilterById(download.Id);
                            using (ICursor cursor = this._downloadManager.InvokeQuery(query))
                            {
                                // An empty cursor means the DownloadManager no longer has this id,
                                // so the download is left unchanged.
                                if (cursor.Count > 0)
                                {
                                    cursor.MoveToFirst();

                                    int columnStatusIndex = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
                                    int columnReasonIndex = cursor.GetColumnIndex(DownloadManager.ColumnReason);

                                    download.DownloadStatus = ((Android.App.DownloadStatus)cursor.GetInt(columnStatusIndex)).ToDownloadStatus(cursor.GetInt(columnReasonIndex));

                                    if (download.IsFinished())
                                    {
                                        // Detaching first stops further Modify events from posting
                                        // progress for a download that is already done.
                                        this.DetatchDownloadObserver(download.Id);

                                        download.MoveFileAsync(this.FileOperations).ConfigureAwait(false);

                                        foreach (IDownloadingListener observer in this.Downloader.Listeners)
                                        {
                                            observer.OnDownloadFinished(download);
                                        }
                                    }

                                    cursor.Close();
                                }
                            }
                        }
                    }
                };

                if (canMoveFile)
                {
                    this._threadPoolExecutor.Execute(new WrapperRunnable(runnable));
                }

                // Progress is posted once per listener whether or not the status query was queued.
                foreach (IDownloadingListener observer in this.Downloader.Listeners)
                {
                    this._periodicRunnable.PostOperation(download, observer);
                }
            }
        }

        /// <summary>
        /// Stops, unsubscribes and disposes every folder observer under _folderLock, then empties
        /// the dictionary.
        /// </summary>
        private void DetachFolderObservers()
        {
            lock (this._folderLock)
            {
                foreach (KeyValuePair<string, FolderObserver> item in this._folderObservers)
                {
                    item.Value.StopWatching();
                    item.Value.FileCreated -= this.OnFileCreated;
                    item.Value.Dispose();
                }

                this._folderObservers.Clear();
            }
        }

        private void OnCalculateProgress(object sender, DownloadEventArgs e)
        {
            long id = e.Id;
            // The download may have been removed after its observer fired, giving null here.
            IDownload item = this.Downloader.GetDownloads(download => download.Id == id).FirstOrDefault();

            // CalculateProgressAndStatus does nothing when item is null.
            this.CalculateProgressAndStatus(item);
        }

        /// <summary>
        /// Notifies only listeners whose GetDownloadsPredicate returns non-null for this download.
        /// This differs from the finish path in CalculateProgressAndStatus, which notifies every
        /// listener.
        /// </summary>
        private void OnDownloadFinished(IDownload download)
        {
            foreach (IDownloadingListener observer in this.Downloader.Listeners)
            {
                var downloadsPredicate = observer.GetDownloadsPredicate(download);
                if (downloadsPredicate != null)
                {
                    observer.OnDownloadFinished(download);
                }
            }
        }

        private void OnFileCreated(object sender, FileEventArgs e)
        {
            string fileName = e.Filename;
            // Matches on the exact full path, so the created file name must equal DownloadPath;
            // files that match no download are ignored.
            IDownload item = this.Downloader.GetDownloads(download => download.DownloadPath == fileName).FirstOrDefault();

            if (item != null)
            {
                this.AttachDownloadObserver(item);
            }
        }

        private void ProcessIntentAction(Intent intent)
        {
            // An intent without an action type is ignored, while any action type other than the
            // three handled cases throws.
            DownloaderActionType? requestedAction = intent.GetActionType();

            if (requestedAction.HasValue)
            {
                switch (requestedAction.Value)
                {
                    case DownloaderActionType.Queue:
                        if (this.MixesModel != null)
                        {
                            this._offlinemixesIds =
                                this.MixesModel.OfflineMixes.Where(item => !item.IsFinished())
                                                .Select(item => item.Id)
                                                .ToList();
                        }

                        // OnTaskRemoved uses this snapshot to cancel downloads.
                        this._downloadIds = this.Downloader.GetDownloads().Select(item => item.Id).ToList();

                        var downloadTracks = intent.GetIntentDownloadData<IDownload[]>();
                        this.AttachFolderObserver(downloadTracks);

                        // Downloads that are already finished when queued raise no file events, so
                        // their listeners are told here.
                        IEnumerable<IDownload> finishedDownloads = downloadTracks.Where(item => item.IsFinished());
                        foreach (IDownload finishedDownload in finishedDownloads)
                        {
                            this.OnDownloadFinished(finishedDownload);
                        }
                        break;
                    case DownloaderActionType.Dequeue:
                        if (this.MixesModel != null)
                        {
                        this._offlinemixesIds =
                            this.MixesModel.OfflineMixes.Where(item => !item.IsFinished())
                                                .Select(item => item.Id)
                                                .ToList();
                        }

                        this._downloadIds = this.Downloader.GetDownloads().Select(item => item.Id).ToList();

                        var downloadData = intent.GetIntentDownloadData<IDownload[]>();
                        // Removal is deferred to the runnable, and pending progress posts for
                        // these downloads are cancelled so no progress is reported after the
                        // removal.
                        this._downloadsRemoveRunnable.PostOperation(downloadData);
                        this._periodicRunnable.CancelOperation(downloadData);

                        foreach (IDownload item in downloadData)
                        {
                            this.DetatchDownloadObserver(item.Id);
                        }

                        // Folder observers are shared per folder, not owned per download, so they
                        // are kept while any download remains.
                        if (this.Downloader.GetDownloads().Any())
                        {
                            break;
                        }

                        this.DetachFolderObservers();
                        break;
                    case DownloaderActionType.StatusChanged:
                        // The intent carries only the id, so the download object is looked up and
                        // its status is updated in place.
                        long downloadId = intent.GetIntentDownloadData<long>();
                        IDownload download = this.Downloader.GetDownloads(item => item.Id == downloadId).FirstOrDefault();
                        if (download != null)
                        {
                            this.CalculateProgressAndStatus(download, true);
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Stops, unsubscribes and disposes every download and folder observer, then empties both
        /// dictionaries so later attach calls start from nothing.
        /// </summary>
        private void ReleaseResources()
        {
            foreach (var downloadObserver in this._downloadsObservers)
            {
                downloadObserver.Value.StopWatching();
                downloadObserver.Value.CalculateProgress -= this.OnCalculateProgress;
                downloadObserver.Value.Dispose();
            }

            foreach (var folderObserver in this._folderObservers)
            {
                folderObserver.Value.StopWatching();
                folderObserver.Value.FileCreated -= this.OnFileCreated;
                folderObserver.Value.Dispose();
            }

            this._folderObservers.Clear();
            this._downloadsObservers.Clear();
        }
    }
}
