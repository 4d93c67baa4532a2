/*
 * Runs a fire-and-forget download queue: callers add items to a pending list, and up to six
 * background engine loops each take the head item, move it to an active list, download it and turn
 * any failure into a status through InterpretStatus. Both lists are guarded by one lock, and an
 * item is in at most one of them while its engine works on it. When an attempt ends, the engine
 * decides whether the item finishes (DownloadComplete), goes back to the front of the queue for
 * another try, or is dropped after a cancel. Engines exit after a run of empty polls, and a
 * network-available event or a new queued item starts them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    /// <summary>
    ///  Fire and forget download agent
    /// </summary>
    internal sealed class BackgroundTransferAgent : NotifyPropertyChangedBase, IBackgroundTransferAgent
    {
        /// <summary>
        /// Initial capacity of the pending list only; the list still grows past it.
        /// </summary>
        private const int DefaultDownloadListLoading = 404;
        private const int RetryLimit = 3;
        private const int SimultaneousWorkers = 6;
        /// <summary>
        /// With a limit of -1, the check idleCount &gt;= _maxIdleCount passes at idleCount 0, so
        /// each engine exits on its first empty poll instead of waiting.
        /// </summary>
        private const int SuspendedIdleCount = -1;
        /// <summary>
        /// Ten empty polls of 500 ms each, so an idle engine lives about five seconds before
        /// exiting.
        /// </summary>
        private const int NormalIdleCount = 10;

        /// <summary>
        /// Compared against Exception.HResult, which is a signed int, so the value is cast with
        /// unchecked in Engine.
        /// </summary>
        private const uint DiskFullExceptionCode = 0x80070070;

        /// <summary>
        /// Guards both _downloads and _active; every read or change of either list takes this lock.
        /// </summary>
        private readonly object _downloadsPadlock = new object();
        private readonly List<DownloadItem> _active;
        private readonly List<DownloadItem> _downloads;

        private IDeviceNetworkInformation _deviceNetworkInformation;
        /// <summary>
        /// Number of live engine loops; changed only through Interlocked, and zero means a full
        /// restart in SpawnDownloadEngines.
        /// </summary>
        private int _engineCount;
        private int _maxIdleCount = NormalIdleCount;
        
        public BackgroundTransferAgent(IDispatcher dispatcher)
            : base(dispatcher)
        {
            _downloads = new List<DownloadItem>(DefaultDownloadListLoading);
            _active = new List<DownloadItem>(SimultaneousWorkers);
        }

        [Inject]
        public ICryptoProvider CryptoProvider
        {
            private get;
            set;
        }

        [Inject]
        public IDownloadOperationFactory DownloadOperationFactory
        {
            private get;
            set;
        }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation
        {
            private get
            {
                return _deviceNetworkInformation;
            }

            // Setting the value also subscribes to network changes, so a second assignment would
            // subscribe twice; the guard below allows exactly one non-null assignment.
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                if (_deviceNetworkInformation != null)
                    throw new InvalidOperationException("DeviceNetworkInformation should be set once by injection");

                _deviceNetworkInformation = value;
                _deviceNetworkInformation.IsNetworkAvailableChanged += OnIsNetworkAvailableChanged;
            }
        }

        private bool IsNetworkAvailable
        {
            get
            {
                return DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        /// <summary>
        /// Pending items of the group are dropped without any event, and running ones are removed
        /// from the active list and cancelled, so their engines raise nothing for them either.
        /// </summary>
        public void Cancel(string group)
        {
            if (string.IsNullOrEmpty(group)) throw new ArgumentNullException("group");

            CancelCore(x => x.Group == group, false);
        }

        /// <summary>
        /// Pending items are discarded, running items are cancelled but stay active, and new
        /// engines exit as soon as the queue is empty.
        /// </summary>
        public void Suspend()
        {
            _maxIdleCount = SuspendedIdleCount;
            CancelAll();
        }

        /// <summary>
        /// Only restores the idle limit; no engine is started here, so work resumes on the next
        /// QueueDownload or network-available change.
        /// </summary>
        public void Resume()
        {
            _maxIdleCount = NormalIdleCount;
        }

        /// <summary>
        /// An invalid item never enters the queue; it gets the InvalidUrl status and
        /// DownloadComplete fires on the caller's thread with an empty engine id.
        /// </summary>
        public void QueueDownload(DownloadItem download)
        {
            // Item does not have valid url. Do not even attempt to start a thread.
            if (download.Uri == null || !download.Uri.IsWellFormedOriginalString())
            {
                Logger.Debug(this, "Unable to queue item with invalid uri.");
                download.InterpretStatus(HttpStatusCodeExtended.InvalidUrl, DeviceNetworkInformation);
                FireDownloadComplete(Guid.Empty, download);
                return;
            }

            lock (_downloadsPadlock)
            {
                Logger.Debug(this, "Queueing download '{0}' to file '{1}' for group '{2}'", download.Uri, download.FileName, download.Group);

                // Prioritised items keep first-in-first-out order among themselves but go ahead of
                // normal ones: with [P1, P2, N1], a new P3 gives [P1, P2, P3, N1].
                if (download.ShouldPrioritise)
                {
                    var existingPrio = _downloads.LastOrDefault(x => x.ShouldPrioritise);
                    if (existingPrio != null)
                    {
                        var lastPrioIndex = _downloads.IndexOf(existingPrio);
                        _downloads.Insert(lastPrioIndex + 1, download);
                    }
                    else
                    {
                        // No prioritised item is queued yet, so the new one goes to the very
                        // front, ahead of any retried item too.
                        _downloads.Insert(0, download);
                    }
                }
                else
                {
                    _downloads.Add(download);
                }
            }

            // Called outside the lock, since it may itself take the lock to snapshot pending
            // items.
            SpawnDownloadEngines();
        }

        public int ActiveDownloadCount
        {
            get
            {
                int count;
                lock (_downloadsPadlock)
                {
                    count = _active.Count;
                }
                return count;
            }
        }

        public int PendingDownloadCount
        {
            get
            {
                int count;
                lock (_downloadsPadlock)
                {
                    count = _downloads.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Returns a snapshot of pending items only; items that are downloading right now are in
        /// _active and not included.
        /// </summary>
        public IList<IDownload> GetCurrentDownloads(string group)
        {
            IList<IDownload> currentDownloads;
            lock (_downloadsPadlock)
            {
                currentDownloads =
                    _downloads.Where(x => x.Group == group).Cast<IDownload>().ToList();
            }

            return currentDownloads;
        }

        public event Action<IDownload> DownloadComplete;

        public event Action<IDownload> DownloadStalled;

        public event Action<List<IDownload>> DownloadRetrying;

        private void CancelAll()
        {
            // Running items stay in the active list, so their engine requeues them and they
            // download again after the suspension.
            CancelCore(x => true, true);
        }

        /// <summary>
        /// Becoming available restarts engines, which may have exited while the network was down
        /// because they take no work without it.
        /// </summary>
        private void OnIsNetworkAvailableChanged(bool isNetworkAvailable)
        {
            if (!isNetworkAvailable)
            {
                // Do not do anything if there's no network available.
                return;
            }

            bool hasDownloads;
            lock (_downloadsPadlock)
            {
                hasDownloads = _downloads.Any() || _active.Any();
            }
            if (hasDownloads)
            {
                SpawnDownloadEngines();
            }
        }

        /// <summary>
        /// When no engine is alive, every pending item gets a fresh retry budget and listeners get
        /// the whole pending list through DownloadRetrying before the engines start.
        /// </summary>
        private void SpawnDownloadEngines()
        {
            if (_engineCount == 0)
            {
                List<DownloadItem> pending;
                lock (_downloadsPadlock)
                {
                    pending = new List<DownloadItem>(_downloads);
                }

                foreach (var download in pending)
                {
                    download.ResetRetry();
                }

                FireDownloadRetrying(pending);
            }

            // The loop bound is read once from _engineCount, so with two live engines four new
            // ones start, bringing the total to six.
            for (var i = _engineCount; i < SimultaneousWorkers; i++)
            {
                Interlocked.Increment(ref _engineCount);
                // Engine is async void, so the started task completes at the engine's first await,
                // not when the loop exits.
                Task.Factory.StartNew(() => Engine(Guid.NewGuid()));
            }
        }

        /// <summary>
        /// Matching pending items are simply removed; matching active items are collected for
        /// Cancel and leave the active list only when keepActive is false.
        /// </summary>
        private void CancelCore(Func<DownloadItem, bool> predicate, bool keepActive)
        {
            var cancelThese = new List<DownloadItem>();

            // The same message is logged for a group cancel as for a full cancel.
            Logger.Debug(this, "Cancelling all active downloads.");
            lock (_downloadsPadlock)
            {
                var fullNoDomain = _downloads.Where(predicate).ToList();
                foreach (var item in fullNoDomain)
                {
                    _downloads.Remove(item);
                }

                var activeNoDomain = _active.Where(predicate).ToList();
                foreach (var item in activeNoDomain)
                {
                    if (!keepActive)
                    {
                        _active.Remove(item);
                    }
                    cancelThese.Add(item);
                }
            }

            // Cancel is called after the lock is released. Items already taken out of the active
            // list are then ended by their engine without requeueing them or raising an event.
            foreach (var item in cancelThese)
            {
                item.Cancel();
            }
        }

        /// <summary>
        /// Each loop pass either takes one item or counts an idle poll; idleCount resets after each
        /// item, so the exit needs _maxIdleCount consecutive empty polls.
        /// </summary>
        private async void Engine(Guid engineId)
        {
            Logger.Debug(this, "Starting download engine: {0}", engineId);
            var idleCount = 0;
            while (true)
            {
                DownloadItem download = null;

                // Without network no item is taken, so the pass counts as idle and the engine may
                // exit while items are still pending.
                if (IsNetworkAvailable)
                {
                    lock (_downloadsPadlock)
                    {
                        if (_downloads.Count > 0)
                        {
                            download = _downloads[0];
                            _downloads.RemoveAt(0);
                            _active.Add(download);
                        }
                    }
                }

                if (download == null)
                {
                    // _maxIdleCount is read each pass, so Suspend takes effect on engines that are
                    // already running.
                    if (idleCount >= _maxIdleCount)
                    {
                        Logger.Debug(this, "Exiting download engine: {0}", engineId);
                        Interlocked.Decrement(ref _engineCount);
                        break;
                    }

                    idleCount++;
                    // Blocks the pool thread for the delay instead of awaiting it.
                    Task.Delay(500).Wait();
                    continue;
                }

                idleCount = 0;

                try
                {
                    Logger.Debug(this, "Download started: '{0}' in '{1}' on thread {2}", download.FileName, download.Group, engineId);
                    await download.DoDownloadAsync(CryptoProvider, DeviceNetworkInformation, DownloadOperationFactory);
                }
                catch (OperationCanceledException)
                {
                    // This exception is thrown when netwrok is stolen!
                    var tokenSource = download.CancelationTokenSource;
                    // The item's own token was not cancelled, so the cancellation came from
                    // elsewhere and is treated as lost network; a cancelled or missing token means
                    // a cancel through CancelCore.
                    if (tokenSource != null && !tokenSource.IsCancellationRequested)
                    {
                        download.InterpretStatus(HttpStatusCodeExtended.NetworkUnavailable, DeviceNetworkInformation);
                    }
                    else
                    {
                        download.InterpretStatus(HttpStatusCodeExtended.Cancelled, DeviceNetworkInformation);
                    }
                    Logger.Debug(this, "Token for download '{0}' was cancelled (IsNetworkAvailable: {1}).", download.FileName, IsNetworkAvailable);
                }
                catch (System.IO.IOException)
                {
                    // This exception is thrown when network is stolen!
                    download.InterpretStatus(HttpStatusCodeExtended.NetworkUnavailable, DeviceNetworkInformation);
                }
                catch (Exception ex)
                {
                    // Catch HttpRequestExceptions and Aggregate
                    if (ex.HResult == unchecked((int)DiskFullExceptionCode))
                    {
                        download.InterpretStatus(HttpStatusCodeExtended.InternalException, DeviceNetworkInformation);
                    }
                    else
                    {
                        // Only one level is unwrapped, so a WebException nested deeper falls
                        // through to ConnectFailed.
                        if (ex is AggregateException || ex is HttpRequestException)
                        {
                            if (ex.InnerException != null)
                            {
                                ex = ex.InnerException;
                            }
                        }
                        Logger.Debug(this, "Exception during DoDownload '{0}'", ex);
                        var webException = ex as WebException;
                        // A WebException carrying an HTTP response maps its status code; any other
                        // exception, or one without a response, becomes ConnectFailed.
                        var response = webException == null ? null : webException.Response as HttpWebResponse;
                        download.InterpretStatus(response != null ? response.StatusCode.ToHttpStatusCodeExtended() : HttpStatusCodeExtended.ConnectFailed, DeviceNetworkInformation);
                    }
                }
                finally
                {
                    // Runs on every path, so a requeued item starts its next attempt without the
                    // old token.
                    download.ClearCancelationToken();
                }

                var retry = false;
                bool wasActive;
                lock (_downloadsPadlock)
                {
                    // False when CancelCore already removed the item, which tells a cancelled item
                    // apart from a finished attempt.
                    wasActive = _active.Remove(download);
                    // Complete, PermanentFail and items cancelled out of the active list end an
                    // item outright. Every other status counts as a failed attempt here.
                    if (wasActive && download.DownloadStatus != DownloadStatus.Complete && download.DownloadStatus != DownloadStatus.PermanentFail)
                    {
                        // Starting from a RetryCount of 0, failures leave 1 and 2, both below 3,
                        // so the item is requeued twice; the third failure reaches 3 and the item
                        // is given up.
                        if (++download.RetryCount < RetryLimit)
                        {
                            // Inserted at index 0, so a retry runs before every other pending
                            // item, prioritised ones included.
                            _downloads.Insert(0, download);
                            Logger.Debug(this, "Network failure/disk full added download back to retry {0}", download.FileName);
                            retry = true;
                        }
                        else
                        {
                            Logger.Warning(this, "Download failed too many times - giving up {0}", download.FileName);
                        }
                    }
                }

                // DownloadComplete is raised for success, permanent failure and for giving up. A
                // cancelled item raises nothing. A requeued item raises nothing, unless the network
                // is gone, in which case listeners hear it stalled.
                if (!wasActive)
                {
                    Logger.Debug(this, "Download cancelled, not requeued: {0}", download.FileName);
                }
                else if (!retry)
                {
                    FireDownloadComplete(engineId, download);
                }
                else
                {
                    Logger.Debug(this, "DownloadComplete not raised Id:{0} HasNetwork:{1}", engineId, IsNetworkAvailable);
                    // The network state is read again after the attempt, so a requeued item is
                    // reported stalled only if the network is still missing at this point.
                    if (!IsNetworkAvailable)
                    {
                        FireDownloadStalled(engineId, download);
                    }
                }
            }
        }

        private void FireDownloadRetrying(IEnumerable<DownloadItem> downloads)
        {
            Logger.Debug(this, "FireDownloadRetrying");
            // Copying the delegate first keeps a handler removed between the null check and the
            // call from causing a null invocation; the handler runs on the calling thread.
            var downloadRetrying = DownloadRetrying;
            if (downloadRetrying != null)
            {
                // Listeners get a new list, so changing it cannot affect the caller's snapshot.
                downloadRetrying(new List<IDownload>(downloads));
            }
        }

        private void FireDownloadStalled(Guid engineId, IDownload download)
        {
            Logger.Debug(this, "FireFireDownloadStalled {0} on thread {1}", download.FileName, engineId);
            // Same local copy as the other raisers; the handler runs on the engine's thread.
            var downloadStalled = DownloadStalled;
            if (downloadStalled != null)
            {
                downloadStalled(download);
            }
        }

        private void FireDownloadComplete(Guid engineId, IDownload download)
        {
            Logger.Debug(this, "FireDownloadComplete {0} on thread {1}", download.FileName, engineId);
            // Raised from engine threads and from QueueDownload alike, without marshalling to any
            // other thread.
            var downloadComplete = DownloadComplete;
            if (downloadComplete != null)
            {
                downloadComplete(download);
            }
        }
    }
}
