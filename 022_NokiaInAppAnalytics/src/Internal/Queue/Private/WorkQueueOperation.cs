/*
 * Wraps a BackgroundWorker around one queued task and holds the state the queue reads. Begin marks
 * the operation WarmingUp and starts the worker. The worker's DoWork handler runs the task with
 * arguments that wrap both the DoWork event data and this operation. State changes arrive from
 * outside through ReportStateChanged, which records the new state and raises StateChange, the
 * event the queue listens to for Started and Complete. Each operation runs its task at most once,
 * since the DoWork handler unsubscribes itself.
 */
using System.ComponentModel;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    internal class WorkQueueOperation {
        // members specific to this class

        private static int TheWorkerIdBase = 1;
        /// <summary>
        /// Raised after State is updated and outside the lock, so handlers that call back into this
        /// operation read the new state.
        /// </summary>
        public event WorkerToQueueNotificationHandler StateChange;

        private readonly Task task;
        private bool wasCancelled = false;

        /// <summary>
        /// Passing an empty name makes the other constructor assign a generated id of the form
        /// "Worker n", drawn from a counter shared by all instances.
        /// </summary>
        public WorkQueueOperation(bool supportCancel, bool reportProgress, Task task)
            : this(supportCancel, reportProgress, task, string.Empty) {
        }

        // now members that are borrowed from the background worker...
        private readonly object locker = new object();
        private WorkQueueOperationState state;
        /// <summary>
        /// One BackgroundWorker per operation; both of its handlers are attached in the
        /// constructor.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();

        // this class wraps a Worker(BackgroundWorker) with a little more functionality specific to the framework
        public WorkQueueOperation(bool supportCancel, bool reportProgress, Task task, string name) {
            this.task = task;

            // each Operation has an id to help keep track of things for debug purposes, should it be needed
            Id = string.IsNullOrEmpty(name) ? string.Format("Worker {0}", TheWorkerIdBase++) : name;

            backgroundWorker.WorkerSupportsCancellation = supportCancel;
            backgroundWorker.WorkerReportsProgress = reportProgress;

            backgroundWorker.DoWork += HandleWorkerReadyToWork;
            backgroundWorker.RunWorkerCompleted += HandleMainBackgroundWorkerComplete;
        }

        /// <summary>
        /// WarmingUp is set before starting, so IsBusy is already true when this returns.
        /// StartNextWorker checks IsBusy before beginning the head. RunWorkerAsync throws
        /// InvalidOperationException if the worker is still running.
        /// </summary>
        public void Begin() {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", ToString());
            lock (locker) {
                State = WorkQueueOperationState.WarmingUp;
                backgroundWorker.RunWorkerAsync();
            }
            LoggingManager.InfoExit(LogCategory.Queue, "{0}", ToString());
        }

        /// <summary>
        /// Does nothing unless cancellation support was enabled at construction; QueueWorker always
        /// enables it.
        /// </summary>
        public void Cancel() {
            // NOTE: This doesn't cancel anything, it merely sends a request for the operation to cooperatively cancel at its earliest convenience...
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", ToString());
            var supportsCancel = backgroundWorker.WorkerSupportsCancellation;
            if (supportsCancel) {
                backgroundWorker.CancelAsync();
            }

            LoggingManager.InfoExit(LogCategory.Queue, "{0}", ToString());
        }

        /// <summary>
        /// Does nothing unless progress reporting was enabled at construction, which QueueWorker
        /// never does.
        /// </summary>
        public void Report(int percentProgress) {
            var supportsProgress = backgroundWorker.WorkerReportsProgress;
            if (supportsProgress) {
                backgroundWorker.ReportProgress(percentProgress);
            }
        }

        /// <summary>
        /// Listeners receive the state as an argument and can also read it back from the operation.
        /// </summary>
        public void ReportStateChanged(WorkQueueOperationState state) {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}, state: {1}", ToString(), state);
            lock (locker) {
                // don't just tell someone our state has changed -> tell everyone our state is something...
                State = state;
            }

            var handler = StateChange;
            if (handler != null) {
                handler(this, state);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "{0}, state: {1}", ToString(), state);
        }

        
        public bool IsIdle {
            get {
                return !IsBusy;
            }
        }

        /// <summary>
        /// Every state other than Idle counts as busy, including WarmingUp and Complete.
        /// </summary>
        public bool IsBusy {
            get {
                return State != WorkQueueOperationState.Idle;
            }
        }

        public bool WasCancelled {
            get {
                lock (locker) {
                    return wasCancelled;
                }
            }
        }

        public bool IsCancellationPending {
            get {
                return false;
            }
        }

        public string Id { get; private set; }

        public string ClientKey { get; set; }

        public ClientType ClientType { get; set; }

        public TaskType Type {
            get {
                return task.Type;
            }
        }

        public bool IsSingleton {
            get {
                return task.IsSingleton;
            }
        }

        public Task Task {
            get { return task; }
        }

        /// <summary>
        /// GetHashCode is formatted as eight hex digits; for example, 42 becomes 0x0000002a.
        /// </summary>
        public override string ToString() {
            return string.Format("Type: {0}, opHashCode: 0x{1:x8} [{2}], State: {3}, IsSingleton: {4}, IsBusy: {5}, Key: {6}", Type, GetHashCode(), Id, State, IsSingleton, IsBusy, ClientKey);
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread. Unsubscribing before running the task means any
        /// later RunWorkerAsync on this worker would run nothing.
        /// </summary>
        private void HandleWorkerReadyToWork(object sender, DoWorkEventArgs e) {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", ToString());
            var args = new WorkQueueOperationArgs(e, this);
            backgroundWorker.DoWork -= HandleWorkerReadyToWork;
            task.Run(args);
            LoggingManager.InfoExit(LogCategory.Queue, "{0}", ToString());
        }

        /// <summary>
        /// Only detaches itself. Completion reaches the queue through ReportStateChanged, not
        /// through this handler.
        /// </summary>
        private void HandleMainBackgroundWorkerComplete(object sender, RunWorkerCompletedEventArgs e) {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", ToString());
            backgroundWorker.RunWorkerCompleted -= HandleMainBackgroundWorkerComplete;
            LoggingManager.InfoExit(LogCategory.Queue, "{0}", ToString());
        }

        /// <summary>
        /// Private and locked, so reads from the queue's thread see writes made by Begin and
        /// ReportStateChanged on other threads.
        /// </summary>
        private WorkQueueOperationState State {
            get {
                lock (locker) {
                    return state;
                }
            }
            set {
                lock (locker) {
                    state = value;
                }
            }
        }
    }
}
