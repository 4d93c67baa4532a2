/*
 * Keeps a queue of downloads, fetches each one over HTTP into a file with at most six running at
 * once, and reports status changes to one registered listener. QueueDownloadAsync marks downloads
 * whose file already exists as complete and appends the rest to the queue. If no handler is
 * running, it starts QueueHandler, which takes queue items one by one and passes each to
 * AddConcurrentDownloadTaskAsync for scheduling. A DownloadGetter streams the response to disk,
 * updates the download's status, and on failure deletes the partial file and either queues the
 * download again or reports it finished. The two download lists are shared through static locks,
 * and the listener must be registered before anything is queued, since it is called with no null
 * check.
 */
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Download
{
    public class Downloader : IDownloader
    {
        /// <summary>
        /// Limit on tracked in-progress tasks; once six are tracked, a new download waits for one
        /// of them to finish.
        /// </summary>
        private const int MaxConcurrentDownloads = 6;

        /// <summary>
        /// Pending downloads in FIFO order; QueueHandler removes them from the front.
        /// </summary>
        private readonly List<IDownload> _downloadQueue = new List<IDownload>();
        /// <summary>
        /// Every queued download, kept after it leaves _downloadQueue so the listener's predicates
        /// can look up related downloads.
        /// </summary>
        private readonly List<IDownload> _allDownloads = new List<IDownload>();

        /// <summary>
        /// Tasks for started downloads; finished ones are pruned lazily when a new download is
        /// scheduled.
        /// </summary>
        private readonly List<Task> _inProgessDownloadTasks = new List<Task>();

        private readonly IFileOperations _fileOperations;
        private readonly IHttpClientFactory _httpClientFactory;
        private IDownloadingListener _listener;

        /// <summary>
        /// Token for tasks started by the wait-for-a-free-slot continuation; QueueHandler replaces
        /// it on each start and a full disk cancels it.
        /// </summary>
        CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Used only as a running flag: not null while QueueHandler is draining the queue.
        /// </summary>
        private CancellationTokenSource _cancelAll;

        /// <summary>
        /// Static, so this lock and the next are shared by all Downloader instances, not just this
        /// one.
        /// </summary>
        private static readonly object DownloadsQueueLock = new object();

        private static readonly object InProgressTasksLock = new object();
        public Downloader(IFileOperations fileOperations, IHttpClientFactory httpClientFactory)
        {
            _fileOperations = fileOperations;
            _httpClientFactory = httpClientFactory;
        }

        #region IDownloader implementation
        public IEnumerable<IDownload> GetDownloads(Func<IDownload, bool> predicate)
        {
            // Returns a lazy query with no lock, so the list is read when the caller enumerates
            // it; GetDownloadsList copies it under the lock.
            return _allDownloads.Where(predicate);
        }

        /// <summary>
        /// Completes at once without persisting anything.
        /// </summary>
        public Task SaveQueueAsync()
        {
            return TaskUtility.NoOperation();
        }

        public Task CleanQueueAsync(Func<IDownload, bool> predicate)
        {
            lock (DownloadsQueueLock)
            {
                // Removes every element equal to one that matches the predicate, from both lists,
                // inside a single lock.
                _allDownloads.RemoveAll(x => _allDownloads.Where(predicate).Contains(x));
                _downloadQueue.RemoveAll(x => _downloadQueue.Where(predicate).Contains(x));
            }
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Replaces any earlier listener; only one is kept.
        /// </summary>
        public void RegisterDownloadListener(IDownloadingListener downloadingListener)
        {
            _listener = downloadingListener;
        }

        public void UnregisterDownloadListener(Type downloadingListenerType)
        {
        }

        public IReadOnlyCollection<IDownloadingListener> Listeners
        {
            get
            {
                // Builds a new one-element list on each call, holding whatever listener is
                // current, including null.
                return new List<IDownloadingListener> { _listener };
            }
        }
        #endregion IDownloader implementation
        /// <summary>
        /// Schedules one download. With fewer than six tracked tasks, it starts the action at once.
        /// Otherwise the returned task finishes only after one tracked task completes and the
        /// continuation has started the action. Example: with six running, the seventh call waits;
        /// when one finishes, the continuation removes that task and adds Task.Run(action).
        /// </summary>
        public async Task AddConcurrentDownloadTaskAsync(Func<Task> action)
        {
            Action<Task> continuation = x =>
            {
                lock (InProgressTasksLock)
                {
                    _inProgessDownloadTasks.Remove(x);
                    var token = _cts.Token;
                    // Started with _cts's token, so after a disk-full cancel, downloads waiting
                    // for a slot get a cancelled task and never run.
                    _inProgessDownloadTasks.Add(Task.Run(action, token));
                }
            };

            Task[] inProgress;
            lock (InProgressTasksLock)
            {
                // Snapshot taken under the lock, so the count check and ContinueWhenAny work on a
                // stable array.
                inProgress = _inProgessDownloadTasks.ToArray();
            }

            if (inProgress.Length >= MaxConcurrentDownloads)
            {
                await Task.Factory.ContinueWhenAny(inProgress, continuation);
            }
            else
            {
                lock (InProgressTasksLock)
                {
                    foreach (var task in inProgress.Where(x => x.IsCompleted))
                    {
                        _inProgessDownloadTasks.Remove(task);
                    }

                    // Calling action() runs ProcessAction up to its first await while this lock is
                    // held; the returned task is then tracked.
                    _inProgessDownloadTasks.Add(action());
                }
            }
        }

        private List<IDownload> GetDownloadsList(Func<IDownload, bool> predicate)
        {
            List<IDownload> list;
            lock (DownloadsQueueLock)
            {
                // Materialised inside the lock so callers get a stable copy.
                list = GetDownloads(predicate).ToList();
            }

            return list;
        }

        private async Task ReQueueDownload(IDownload downloadToProcess)
        {
            // Retries only while RetryCount is positive and other downloads are still pending.
            // Each retry uses up one count and goes through QueueDownloadAsync again, so file
            // existence is checked once more.
            if (downloadToProcess.RetryCount > 0 && _downloadQueue.Count > 0)
            {
                downloadToProcess.RetryCount--;
                await QueueDownloadAsync(downloadToProcess);
            }
            else
            {
                // Final outcome: the listener gets the status of related downloads and is told
                // this one has finished.
                var predicate = _listener.GetDownloadsPredicate(downloadToProcess);

                _listener.UpdateProgressAndStatus(GetDownloadsList(predicate), true, true);

                await _listener.OnDownloadFinished(downloadToProcess);
            }
        }

        /// <summary>
        /// Holds one download and its owning Downloader, so that ProcessAction can be handed to the
        /// scheduler as a parameterless Func&lt;Task&gt;.
        /// </summary>
        private sealed class DownloadGetter
        {
            public IDownload downloadToProcess;
            public Downloader parent;
            public async Task ProcessAction()
            {
                Logger.Info(parent, "Downloading file from URL - {0}", downloadToProcess.Uri);

                // The status change and listener update happen before the request, so the UI shows
                // Downloading while headers are awaited.
                downloadToProcess.DownloadStatus = DownloadStatus.Downloading;

                var predicate = parent._listener.GetDownloadsPredicate(downloadToProcess);

                parent._listener.UpdateProgressAndStatus(parent.GetDownloadsList(predicate), true, true);

                using (var httpClient = parent._httpClientFactory.GetHttpClient())
                {
                    HttpResponseMessage response = null;
                    bool requestFailed = false;
                    try
                    {
                        // ResponseHeadersRead returns once headers arrive, so the body is streamed
                        // to disk rather than buffered. ConfigureAwait(false) lets the rest run on
                        // a pool thread.
                        response = await httpClient.GetAsync(downloadToProcess.Uri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                    }
                    catch (TaskCanceledException)
                    {
                        // HttpClient reports a request timeout as TaskCanceledException, so this
                        // is treated as a limited network, not a hard failure.
                        Logger.Error(parent, "Download timed out for URL {0}", downloadToProcess.Uri);

                        downloadToProcess.DownloadStatus = DownloadStatus.LimitedNetwork;
                        requestFailed = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(parent, "Download failed for URL {0}, Exception caught: {1}", downloadToProcess.Uri, ex);
                        downloadToProcess.DownloadStatus = DownloadStatus.TemporaryFail;
                        requestFailed = true;
                    }

                    // Request failures report and finish straight away, skipping the file delete
                    // and the retry path below.
                    if (requestFailed)
                    {
                        parent._listener.UpdateProgressAndStatus(parent.GetDownloadsList(predicate), true, true);
                        await parent._listener.OnDownloadFinished(downloadToProcess);
                        return;
                    }

                    if (response != null)
                    {
                        using (response)
                        {
                            // A non-success status code skips the body and reaches the generic
                            // failure path. For example, a 404 ends as PermanentFail unless
                            // retried.
                            if (response.IsSuccessStatusCode)
                            {
                                try
                                {
                                    // The body is written to DownloadPath and only moved by
                                    // MoveFileAsync after the listener has been told of
                                    // completion.
                                    using (var destWriteStream = await parent._fileOperations.CreateFileWriteStreamAsync(parent._fileOperations.CreateFullNativePath(downloadToProcess.DownloadPath)))
                                    {
                                        using (var sourceStream = await response.Content.ReadAsStreamAsync())
                                        {
                                            await sourceStream.CopyToAsync(destWriteStream);
                                            await destWriteStream.FlushAsync();
                                        }
                                    }

                                    downloadToProcess.Progress = 1.0;
                                    downloadToProcess.DownloadStatus = DownloadStatus.Complete;
                                    parent._listener.UpdateProgressAndStatus(parent.GetDownloadsList(predicate), true, true);

                                    await parent._listener.OnDownloadFinished(downloadToProcess);

                                    await downloadToProcess.MoveFileAsync(parent._fileOperations);

                                    Logger.Info(parent, "Download complete for URL - {0}", downloadToProcess.Uri);

                                    return;
                                }
                                catch (System.Net.WebException we)
                                {
                                    // Sets TemporaryFail and returns; the listener is not called
                                    // and no retry is made on this path.
                                    downloadToProcess.DownloadStatus = DownloadStatus.TemporaryFail;

                                    Logger.Warning(parent, "Download failed for URL - {0} due to WebException {1}", downloadToProcess.Uri, we);
                                    return;
                                }
                                catch (System.IO.IOException ioe)
                                {
                                    // Only a full-disk IOException is handled here; any other
                                    // IOException falls through to the generic failure path below.
                                    if (ioe.IsDiskFullError())
                                    {
                                        downloadToProcess.DownloadStatus = DownloadStatus.DiskFullFail;
                                        Logger.Warning(parent, "Download failed for URL - {0} due to IOException {1}", downloadToProcess.Uri, ioe);
                                        lock (DownloadsQueueLock)
                                        {
                                            // Pending downloads are dropped, since they would fail
                                            // the same way on a full disk.
                                            parent._downloadQueue.Clear();
                                        }

                                        // Cancels the token for slot-waiting continuations.
                                        // Downloads already running do not read it and carry on.
                                        parent._cts.Cancel();
                                        parent._listener.UpdateProgressAndStatus(parent.GetDownloadsList(predicate), true, true);
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any other error falls through to the generic failure
                                    // handling below.
                                    Logger.Warning(parent, "Download failed for URL - {0} due to exception {1}", downloadToProcess.Uri, ex);
                                }
                            }
                        }
                    }
                }
                // Reached by every failure that did not return early, including an IOException
                // that is not a full disk. LimitedNetwork is kept, and anything else becomes
                // PermanentFail. Progress is set to 1.0 on failure as well as on success.
                downloadToProcess.DownloadStatus = downloadToProcess.DownloadStatus == DownloadStatus.LimitedNetwork ? DownloadStatus.LimitedNetwork : DownloadStatus.PermanentFail;
                downloadToProcess.Progress = 1.0;

                Logger.Warning(parent, "Download failed for URL - {0}", downloadToProcess.Uri);
                // A partly written file is deleted, so that the retry below, or a later queue call,
                // does not take it for a finished download.
                await parent._fileOperations.DeleteAsync(downloadToProcess.DownloadPath);
                // Decides between a retry and a final report.
                await parent.ReQueueDownload(downloadToProcess);
            }
        }


        private async Task QueueHandler()
        {
            // A fresh source, so a cancel from an earlier full disk does not block this run.
            _cts = new CancellationTokenSource();

            Logger.Debug(this, "Starting queue handler");

            while (true)
            {
                DownloadGetter downloadGetter = new DownloadGetter();
                downloadGetter.parent = this;
                bool hasLock = false;
                try
                {
                    // Monitor.Enter with the ref flag, so the finally block releases the lock only
                    // if it was actually taken.
                    Monitor.Enter(DownloadsQueueLock, ref hasLock);

                    if (_downloadQueue.Count > 0)
                    {
                        downloadGetter.downloadToProcess = _downloadQueue[0];

                        _downloadQueue.RemoveAt(0);
                    }
                    else
                    {
                        // Leaving the loop still runs the finally block, which releases the lock.
                        break;
                    }
                }
                finally
                {
                    if (hasLock)
                    {
                        Monitor.Exit(DownloadsQueueLock);
                    }
                }
                // Waits only until the download is started or a slot frees, not until it
                // completes, so the handler can exit while up to six downloads still run.
                await AddConcurrentDownloadTaskAsync(downloadGetter.ProcessAction);
            }

            // Cleared so the next QueueDownloadAsync call starts a new handler.
            _cancelAll = null;

            Logger.Debug(this, "Queue empty. Stopping queue handler");
        }

        public Task DequeueDownloadAsync(params IDownload[] downloads)
        {
            // Runs on the thread pool. A download that the handler has already taken off the queue
            // keeps running.
            return Task.Run(() =>
            {
                lock (DownloadsQueueLock)
                {
                    foreach (var item in downloads)
                    {
                        _downloadQueue.Remove(item);
                        _allDownloads.Remove(item);
                    }
                }
            });
        }

        public async Task QueueDownloadAsync(params IDownload[] downloads)
        {
            foreach (var item in downloads)
            {
                // The count is read without the lock and only serves the log message.
                Logger.Info(this, "Adding download to queue. New queue length: {0}", _downloadQueue.Count + 1);

                // An existing file at either path counts as a finished download. It is reported
                // complete and is not added to either list.
                if (await _fileOperations.ExistsAsync(item.DownloadPath) || await _fileOperations.ExistsAsync(item.DestinationPath))
                {
                    item.Progress = 1.0;
                    item.DownloadStatus = DownloadStatus.Complete;
                    await _listener.OnDownloadFinished(item).ConfigureAwait(false);
                }
                else
                {
                    lock (DownloadsQueueLock)
                    {
                        _downloadQueue.Add(item);
                        _allDownloads.Add(item);
                    }
                }

            }

            // Starts a handler only if none is running; the caller then waits until the queue is
            // drained.
            if (_cancelAll == null)
            {
                _cancelAll = new CancellationTokenSource();
                await QueueHandler();
            }
        }

        public Task RestoreQueueAsync()
        {
            // Completes at once without restoring anything.
            return TaskUtility.NoOperation();
        }
    }
}
