/*
 * Runs as a background Android service that tracks downloads handled by the platform
 * DownloadManager on behalf of the shared IDownloader. OnCreate resolves the downloader and file
 * operations from the IoC container, registering them first if needed, and builds a four-thread
 * scheduled executor shared by a periodic progress runnable and a removal runnable. Each start
 * intent is handled off the main thread by ProcessIntentAction, which queues, dequeues or
 * refreshes downloads. Finished downloads are detected by querying DownloadManager under a
 * semaphore, have their file moved and are reported to the downloader's listeners. OnDestroy
 * removes still-tracked ids from DownloadManager and stops the executor.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore.IoC;
using Java.Util.Concurrent;
using GarvaTo.Droid.Extensions;
using GarvaTo.Droid.Models.Offline;
using GarvaTo.Features;
using GarvaTo.Features.Download;
using System;
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using System.Threading;
using DownloadStatus = GarvaTo.Features.Download.DownloadStatus;

namespace GarvaTo.Droid.Services
{
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.garvato.droid.download" })]
    class DownloaderService : Service
    {
        // Allows one DownloadManager cursor query at a time across the pool threads, so status
        // checks and file moves for finished downloads do not overlap.
        private readonly SemaphoreSlim _cursorSemaphore = new SemaphoreSlim(1);
        #region Members
        // DownloadManager ids of the downloads the IDownloader currently knows; replaced wholesale
        // on Queue and Dequeue, and shrunk one id at a time as downloads finish.
        private List<long> _downloadIds = new List<long>();
        private NotificationManager _notificationManager;
        private DownloadManager _downloadManager;
        private DownloadsRemoveRunnable _downloadsRemoveRunnable;
        private PeriodicRunnable _periodicRunnable;
        private ScheduledThreadPoolExecutor _threadPoolExecutor;
        private NetworkStatusBroadcastReceiver _networkBroadcastReceiver;
        #endregion

        private IDownloader Downloader { get; set; }
        private IFileOperations FileOperations { get; set; }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means the service cannot be bound; it is driven by start intents.
            return null;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            MvxSimpleIoCContainer.Initialize();
            // In case service is called directly first without application class being started,
            // need to register the dependencies in IoC
            if (!Cirrious.CrossCore.Mvx.CanResolve<IDownloader>())
            {
                new AndroidDependenciesRegister().RegisterForOffline();
            }
            _notificationManager = (NotificationManager)ApplicationContext.GetSystemService(NotificationService);
            Downloader = Cirrious.CrossCore.Mvx.Resolve<IDownloader>();
            FileOperations = Cirrious.CrossCore.Mvx.Resolve<IFileOperations>();

            // Four worker threads shared by both runnables and by the status checks in
            // CalculateProgressAndStatus; shut down in OnDestroy.
            _threadPoolExecutor = new ScheduledThreadPoolExecutor(4);
            _periodicRunnable = new PeriodicRunnable(this, _threadPoolExecutor, Downloader, 1000L);
            _downloadsRemoveRunnable = new DownloadsRemoveRunnable(this, _threadPoolExecutor, FileOperations, 2000L);
            _downloadManager = (DownloadManager)GetSystemService(DownloadService);
            // Registered last, so NetworkChanged cannot run before the downloader and the periodic
            // runnable exist.
            RegisterReceivers();
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Each intent is processed on a thread-pool task so OnStartCommand returns quickly;
            // separate intents may therefore be processed concurrently and out of order.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                ProcessIntentAction(intent);
            });
            // NotSticky: if the system kills the service, it is not restarted until another start
            // intent arrives.
            return StartCommandResult.NotSticky;
        }

        private async void NetworkChanged(Android.Net.NetworkInfo networkInfo)
        {
            // Only a null NetworkInfo triggers the refresh; non-null updates are ignored.
            if (networkInfo == null)
            {
                // Waits four seconds before reposting progress for each known download.
                await System.Threading.Tasks.Task.Delay(4000);

                // Update notification regarding unfinished downloads
                foreach (var download in Downloader
                    .GetDownloads()
                    .Distinct())
                {
                    // Distinct above drops repeated entries so each download is posted once;
                    // ToArray hands the runnable its own copy of the current listeners.
                    _periodicRunnable.PostOperation(download, Downloader.Listeners.ToArray());
                }
            }
        }

        public override void OnDestroy()
        {
            if (_downloadIds.Count > 0)
            {
                // Downloads still tracked at destruction are removed from DownloadManager, which
                // also cancels any still in progress.
                _downloadManager.Remove(_downloadIds.ToArray());
            }
            UnregisterReceiver(_networkBroadcastReceiver);
            _periodicRunnable.CancelAll();
            // ShutdownNow interrupts running pool tasks; the periodic operations are cancelled
            // first.
            _threadPoolExecutor.ShutdownNow();
            base.OnDestroy();
        }

        public override void OnTaskRemoved(Intent rootIntent)
        {
            // When the app's task is removed, all of this app's notifications are cleared and the
            // service stops itself.
            _notificationManager.CancelAll();
            StopSelf();
            base.OnTaskRemoved(rootIntent);
        }

        #region Private methods

        // Acts only when canMoveFile is true and download is non-null. The status check is queued
        // on the executor and the progress update is posted right after, so the two run
        // independently.
        private void CalculateProgressAndStatus(IDownload download, bool canMoveFile = false)
        {
            if (canMoveFile && download != null)
            {
                _threadPoolExecutor.Execute(new WrapperRunnable(async () =>
                {
                    // Acquired inside the pool task and released in finally, so an exception from
                    // the query or the file move still frees it.
                    await _cursorSemaphore.WaitAsync();
                    try
                    {
                        using (var query = new DownloadManager.Query())
                        {
                            query.SetFilterById(download.Id);

                            using (var cursor = _downloadManager.InvokeQuery(query))
                            {
                                // There is no point in proceeding further if no item is in cursor
                                if (cursor.Count > 0)
                                {
                                    cursor.MoveToFirst();

                                    //UPDATE BASED ON CURSOR COLLECTION INFO
                                    int columnIndex = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
                                    int columnReason = cursor.GetColumnIndex(DownloadManager.ColumnReason);

                                    // Combines the status and reason columns; for example, Failed
                                    // with an insufficient-space reason becomes
                                    // FailedWithUserContent.
                                    var status = ((Android.App.DownloadStatus)cursor.GetInt(columnIndex)).ToDownloadStatus(cursor.GetInt(columnReason));

                                    // Only finished statuses are acted on, and never for downloads
                                    // already Populated; running or paused downloads are left to
                                    // the periodic runnable.
                                    if (download.DownloadStatus != DownloadStatus.Populated && status.IsFinished())
                                    {
                                        download.DownloadStatus = status;

                                        if (status == DownloadStatus.Downloaded)
                                        {
                                            // The file move is awaited before Progress is set to
                                            // 1.0 and before the listeners below are notified.
                                            await download.MoveFileAsync(FileOperations);
                                            download.Progress = 1.0;
                                        }

                                        if (download.DownloadStatus != DownloadStatus.Populated)
                                        {
                                            // No use hanging on to it anymore
                                            _downloadManager.Remove(download.Id);
                                            // The id leaves both DownloadManager and the tracked
                                            // list, so OnDestroy does not try to remove it again.
                                            _downloadIds.Remove(download.Id);
                                        }

                                        // Every listener is notified here, unlike the private
                                        // OnDownloadFinished, which filters by
                                        // GetDownloadsPredicate.
                                        foreach (var item in Downloader.Listeners)
                                        {
                                            item.OnDownloadFinished(download);
                                        }
                                    }
                                    cursor.Close();
                                }
                            }
                        }
                    }
                    finally
                    {
                        _cursorSemaphore.Release();
                    }
                }));
                // Posted outside the semaphore, so progress keeps being reported even while a
                // status check waits for the cursor.
                _periodicRunnable.PostOperation(download, Downloader.Listeners.ToArray());
            }
        }

        // Notifies only listeners whose GetDownloadsPredicate returns non-null for this download;
        // used for downloads that are already finished when queued.
        private void OnDownloadFinished(IDownload download)
        {
            var listeners = Downloader
                .Listeners;
            foreach (var item in listeners)
            {
                if (item.GetDownloadsPredicate(download) != null)
                {
                    item.OnDownloadFinished(download);
                }
            }
        }

        /// <summary>
        /// Processes the downloader action carried by the intent
        /// </summary>
        private void ProcessIntentAction(Intent intent)
        {
            // Intents without the downloader action give no action type and are ignored.
            DownloaderActionType? actionType = intent.GetActionType();
            if (actionType.HasValue)
            {
                switch (actionType.Value)
                {
                    case DownloaderActionType.Queue:

                        // Refresh the ids of the tracked downloads
                        _downloadIds = Downloader.GetDownloads()
                                                                      .Select(item => item.Id)
                                                                      .ToList();

                        // If there are already finished downloads - notify the listeners
                        foreach (var item in intent.GetIntentDownloadData<IDownload[]>().Where(item => item.IsFinished()))
                        {
                            OnDownloadFinished(item);
                        }

                        // Only the first tracked id is checked here; with no downloads
                        // FirstOrDefault gives 0, and UpdateProgress then acts only if some
                        // download has id 0.
                        UpdateProgress(_downloadIds.FirstOrDefault());
                        break;
                    case DownloaderActionType.Dequeue:
                        // Refresh the ids of the tracked downloads
                        _downloadIds = Downloader.GetDownloads()
                                                                      .Select(item => item.Id)
                                                                      .ToList();

                        var downloadsToRemove = intent.GetIntentDownloadData<IDownload[]>();
                        // The file removal and the cancellation of periodic updates both receive
                        // the same deserialised array.
                        _downloadsRemoveRunnable.PostOperation(downloadsToRemove);

                        _periodicRunnable.CancelOperation(downloadsToRemove);

                        // No need to leave service running if there are no more downloads to track
                        if (!Downloader.GetDownloads().Any())
                        {
                            // Stopping here runs OnDestroy, which removes any ids still tracked
                            // from DownloadManager.
                            StopSelf();
                        }
                        break;
                    case DownloaderActionType.StatusChanged:
                        // For status changes the payload is a single long download id rather than
                        // an array.
                        UpdateProgress(intent);
                        break;
                    default:
                        // An action type with no case throws on the task started in
                        // OnStartCommand, not on the main thread.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void UpdateProgress(Intent intent)
        {
            // A missing payload gives 0.
            var downloadId = intent.GetIntentDownloadData<long>();
            UpdateProgress(downloadId);
        }

        private void UpdateProgress(long downloadId)
        {
            // The id is looked up among the downloader's downloads; ids it no longer knows are
            // ignored.
            IDownload download = Downloader.GetDownloads(item => item.Id == downloadId).FirstOrDefault();
            if (download != null)
            {
                // canMoveFile is true on this path, so a finished download gets its file moved.
                CalculateProgressAndStatus(download, true);
            }
        }

        private void RegisterReceivers()
        {
            _networkBroadcastReceiver = new NetworkStatusBroadcastReceiver();
            _networkBroadcastReceiver.NetworkStatusChanged += NetworkChanged;
            IntentFilter filter = new IntentFilter();
            // Connectivity and airplane-mode broadcasts both reach NetworkChanged through the
            // receiver's event; the receiver is unregistered in OnDestroy.
            filter.AddAction(Android.Net.ConnectivityManager.ConnectivityAction);
            filter.AddAction(Intent.ActionAirplaneModeChanged);
            RegisterReceiver(_networkBroadcastReceiver, filter);
        }

        #endregion
    }
}
