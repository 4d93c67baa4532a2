/*
 * Connects a queued operation to the BackgroundWorker DoWorkEventArgs it runs under. Id, Type and
 * IsCancellationPending are read from the operation, while Cancel and the result value are read
 * from and written to the event args. Tasks call ReportWorkStarted and then ReportWorkCompleted.
 * Only the first completion call sets the result and raises the Complete state change, and later
 * calls only log.
 */
using System.ComponentModel;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal.Queue.Private;

namespace Nokia.InAppAnalytics.Internal.Queue {
    internal class WorkQueueOperationArgs {
        /// <summary>
        /// These values are stored in DoWorkEventArgs.Result: -1 when Cancel was set at completion,
        /// 1 otherwise.
        /// </summary>
        public const int OPERATION_CANCELLED = -1;
        public const int OPERATION_SUCCESSFUL = 1;

        #region properties

        private object locker = new object();
        /// <summary>
        /// Set once, under locker, by the first ReportWorkCompleted call, so the Complete state is
        /// reported only once.
        /// </summary>
        private bool isComplete;

        public string Id {
            get { return operation.Id; }
        }

        public TaskType Type {
            get { return operation.Type; }
        }

        public bool IsCancellationPending {
            get { return operation.IsCancellationPending; }
        }

        /// <summary>
        /// Reads and writes the event args' Cancel flag, which ReportWorkCompleted checks to choose
        /// the result value.
        /// </summary>
        public bool Cancel {
            get { return args.Cancel; }
            set { args.Cancel = value; }
        }

        #endregion

        #region members

        private readonly DoWorkEventArgs args;
        private readonly WorkQueueOperation operation;

        public WorkQueueOperationArgs(DoWorkEventArgs eventArgs, WorkQueueOperation operation) {
            this.args = eventArgs;
            this.operation = operation;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Informs the work queue that work has been started
        /// </summary>
        public void ReportWorkStarted() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            operation.ReportStateChanged(WorkQueueOperationState.Started);
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        /// <summary>
        /// Informs the work queue that work has completed
        /// </summary>
        public void ReportWorkCompleted() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            bool shouldCallStateChanged = false;
            // The lock makes the check and the setting of isComplete a single step, so two
            // concurrent completion calls cannot both set the result.
            lock(locker) {
                if(!isComplete) {
                    // Example: if Cancel was set before completion, Result becomes
                    // OPERATION_CANCELLED (-1). Otherwise it becomes OPERATION_SUCCESSFUL (1).
                    bool cancelProcessing = Cancel;
                    if(cancelProcessing) {
                        args.Result = OPERATION_CANCELLED;
                    } else {
                        args.Result = OPERATION_SUCCESSFUL;
                    }
                    isComplete = true;
                    shouldCallStateChanged = true;
                }
            }
            // The state change is raised after the lock is released, so handlers run without
            // holding locker.
            if(shouldCallStateChanged) {
                operation.ReportStateChanged(WorkQueueOperationState.Complete);
            }
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        public override string ToString() {
            // The ID, type, pending-cancel flag and client key are used in every entry and exit
            // log line of the tasks.
            return string.Format("ID: {0}, Type: {1}, IsCancelPending: {2}, Key: {3}", Id, Type, IsCancellationPending, operation.ClientKey);
        }

        #endregion
    }
}
