/*
 * Runs as an asynchronous queued task that uploads data through a NetworkCoordinator. BeginWork
 * only starts the coordinator, and the task reports completion to the queue later, when the
 * coordinator raises either Completed or Aborted. Both paths unsubscribe the handlers before
 * reporting, so each run reports at most once through these events.
 */
using System;
using Nokia.InAppAnalytics.Internal.Communication;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskDataUploader : TaskAnalytics {
        private readonly NetworkCoordinator networkCoordinator;

        public TaskDataUploader(Analytics analytics)
            : base(analytics, TaskType.DataUploader) {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            // The handlers are attached before BeginWork can call Begin, so no completion or abort
            // event goes unnoticed.
            this.networkCoordinator = new NetworkCoordinator(analytics);
            this.networkCoordinator.Completed += NetworkCoordinatorCompleted;
            this.networkCoordinator.Aborted += NetworkCoordinatorAborted;
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        protected override void BeginWork() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            this.networkCoordinator.Begin();
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        /// <summary>
        /// Exposes the coordinator so other code can reach it while the upload is running.
        /// </summary>
        public NetworkCoordinator NetworkCoordinator {
            get { return this.networkCoordinator; }
        }

        private void NetworkCoordinatorCompleted() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            Cleanup();

            // Inform the queue work is complete
            ReportWorkCompleted();
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        /// <summary>
        /// An abort is treated like a completion. The exception is only logged, and the queue sees
        /// a normal completed report.
        /// </summary>
        private void NetworkCoordinatorAborted(Exception exception) {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}, exception: {1}", ToString(), exception);
            Cleanup();

            // Inform the queue work is complete
            ReportWorkCompleted();
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}, exception: {1}", ToString(), exception);
        }

        /// <summary>
        /// Detaching both handlers keeps a later event from the same coordinator from reporting
        /// this task again.
        /// </summary>
        private void Cleanup() {
            this.networkCoordinator.Completed -= NetworkCoordinatorCompleted;
            this.networkCoordinator.Aborted -= NetworkCoordinatorAborted;
        }
    }
}
