using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using Nokia.Media.MusicClient.Models.Account;

    /// <summary>
    /// Processors process elements of a download in the background utilising any underlying services.
    /// If download fails, processor is responsible for removing element from service queue. If success the processor
    /// is responsible for informing this class that download has been processed.
    /// </summary>
    public abstract class ProcessorBase : IProcessor
    {
        /// <summary>
        /// Lock for thread sync
        /// </summary>
        private readonly object _queuePadlock = new object();

        /// <summary>
        /// Download queue
        /// </summary>
        private readonly List<IChangeDownload> _queue;

        /// <summary>
        /// Done when the element handlers raised so far have returned; ProcessComplete waits for it.
        /// </summary>
        private Task _elementsProcessed = Task.CompletedTask;

        /// <summary>
        /// Set once by Shutdown; after that ProcessNext refuses every download. It is read and
        /// written outside the queue lock.
        /// </summary>
        private bool _hasShutdown;

        protected ProcessorBase()
        {
            _queue = new List<IChangeDownload>();
        }

        /// <summary>
        /// Raised from threadpool when download has been processed
        /// </summary>
        public event ChangeDownloadDelegate ProcessComplete;

        /// <summary>
        /// Called when a single element of the download has been processed
        /// </summary>
        public event ChangeDownloadElementDelegate ProcessElementComplete;

        /// <summary>
        /// Raised synchronously on the caller's thread after the download is queued, before
        /// ProcessNextCore runs.
        /// </summary>
        public event ChangeDownloadDelegate ProcessStarted;

        /// <summary>
        /// Called when processor has processed an element of the download and that the download requires an
        /// additional element that will need processing to complete the download.
        /// </summary>
        public event ChangeDownloadDelegate SpawnNewDownload;

        /// <summary>
        /// Used to raise ProcessComplete and ProcessElementComplete on the thread pool.
        /// </summary>
        [Inject]
        public IApplicationDispatcherService Dispatcher { private get; set; }

        [Inject]
        public ISignInManager SignInManager { protected get; set; }

        /// <summary>
        /// Checked only after SetInitialPendingState, so a refused download is still left in its
        /// pending state.
        /// </summary>
        public virtual bool CanProcessMore
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the number of elements this processor is currently operating upon
        /// </summary>
        public int Count
        {
            get
            {
                lock (this._queuePadlock)
                {
                    return this._queue.Count;
                }
            }
        }

        /// <summary>
        /// True only while the exact instance is queued; matching is by reference, not by EntityId.
        /// </summary>
        public bool IsProcessing(IDownload download)
        {
            lock (this._queuePadlock)
            {
                return this.IsProcessingCore(download);
            }
        }

        /// <summary>
        /// Returns false without queuing when shut down, when the download is already failed or
        /// cancelled, or when CanProcessMore is false. A null download throws.
        /// </summary>
        public bool ProcessNext(IChangeDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            if (this._hasShutdown)
            {
                return false;
            }

            if (download.DownloadState.IsFailureOrCancelledState())
            {
                return false;
            }

            // The pending state is set before the capacity check, so even a refused download moves
            // to pending.
            this.SetInitialPendingState(download);
            if (!this.CanProcessMore)
            {
                return false;
            }
            // The download is queued before ProcessStarted and ProcessNextCore run, so a fast
            // completion calling DownloadProcessed finds it in the queue.
            lock (this._queuePadlock)
            {
                this._queue.Add(download);
            }

            if (this.ProcessStarted != null)
            {
                this.ProcessStarted(download);
            }

            return this.ProcessNextCore(download);
        }

        public abstract bool TryRemove(IChangeDownload download);

        /// <summary>
        /// A second call throws. ShutdownCore runs for each queued download while the lock is held,
        /// so it must not call back into members that modify the queue.
        /// </summary>
        public void Shutdown()
        {
            if(this._hasShutdown)
            {
                throw new InvalidOperationException("Second call to Shutdown");
            }

            this._hasShutdown = true;

            lock (this._queuePadlock)
            {
                foreach (IChangeDownload download in this._queue)
                {
                    this.ShutdownCore(download);
                }
            }
        }

        /// <summary>
        /// Use this method to inform class that we have completed download
        /// </summary>
        /// <param name="download">Download object</param>
        protected void DownloadProcessed(IChangeDownload download)
        {
            // Completing a download that is not queued throws, which catches a double completion
            // or a completion for another processor.
            lock (this._queuePadlock)
            {
                if (!this.IsProcessingCore(download))
                {
                    throw new InvalidOperationException("Inconsistent internal state");
                }
                this._queue.Remove(download);
            }

            if (this.ProcessComplete != null)
            {
                // The event is raised on the thread pool after the lock is released, so handlers
                // never run while the lock is held, and once the handlers of the elements
                // processed before have returned, so a download is not completed ahead of them.
                this._elementsProcessed.ContinueWith(t => this.Dispatcher.ThreadPoolDispatch(() => this.ProcessComplete(download)), System.Threading.CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
            }
        }

        protected IChangeDownload FindDownload(string id)
        {
            lock (this._queuePadlock)
            {
                // SingleOrDefault throws if two queued downloads share an EntityId, and returns
                // null when none matches.
                return this._queue.SingleOrDefault(x => x.EntityId == id);
            }
        }

        protected abstract bool ProcessNextCore(IChangeDownload download);

        protected abstract void SetInitialPendingState(IChangeDownload download);

        protected virtual void ShutdownCore(IChangeDownload download)
        {
        }

        /// <summary>
        /// Indicate to the downloader that all transfer elements have been processed and that track
        /// is ready to move to next stage.
        /// </summary>
        /// <param name="download">Download object</param>
        protected void Spawn(IChangeDownload download)
        {
            if (this.SpawnNewDownload != null)
            {
                this.SpawnNewDownload(download);
            }
        }

        /// <summary>
        /// Re-entering the lock is allowed because Monitor locks are reentrant, so callers that
        /// already hold the lock can use this.
        /// </summary>
        private bool IsProcessingCore(IDownload download)
        {
            lock (this._queuePadlock)
            {
                return this._queue.Any(x => x == download);
            }
        }

        /// <summary>
        /// Use this method to inform class that we have completed element download
        /// </summary>
        /// <param name="download">Download object</param>
        /// <param name="downloadElement">Element that we have completed.</param>
        protected void DownloadElementProcessed(IChangeDownload download, IDownloadElement downloadElement)
        {
            if (this.ProcessElementComplete != null)
            {
                var processed = new TaskCompletionSource<bool>();
                this.Dispatcher.ThreadPoolDispatch(() =>
                {
                    try
                    {
                        this.ProcessElementComplete(download, downloadElement);
                    }
                    finally
                    {
                        processed.SetResult(true);
                    }
                });

                lock (this._queuePadlock)
                {
                    this._elementsProcessed = this._elementsProcessed.IsCompleted ? processed.Task : Task.WhenAll(this._elementsProcessed, processed.Task);
                }
            }
        }
    }
}
