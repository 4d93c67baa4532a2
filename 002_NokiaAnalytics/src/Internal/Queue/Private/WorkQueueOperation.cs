/*
 * Wraps one queued task together with a platform work object and tracks its lifecycle state for
 * the queue. Begin moves the operation to WarmingUp and starts the platform object. When that
 * object raises StartWork, the handler unsubscribes and calls the task's Begin with arguments
 * carrying both the platform object and this operation. State changes come back through
 * ReportStateChanged, which stores the new state and raises StateChange, the event the queue hooks
 * to learn of Started and Complete.
 */
using System;
using System.Collections.Generic;

using Nokia.Analytics.Internal.Logging;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics.Internal.Queue.Private
{
    internal class WorkQueueOperation
    {
        /// <summary>
        /// Guards state and the cancelled flag. StateChange is raised outside this lock, so
        /// listeners that take their own locks do not run while it is held.
        /// </summary>
        private readonly object locker = new object();

        private readonly Task task;
        private bool wasCancelled;
        private WorkQueueOperationState state;
        private PlatformTask asyncWorkObject;

        /// <summary>
        /// Shared by every instance and advanced only when no name is given, so unnamed operations
        /// get ids such as Worker 1 and Worker 2 in creation order.
        /// </summary>
        private static int TheWorkerIdBase = 1;


        public event WorkerToQueueNotificationHandler StateChange;

        public WorkQueueOperation(
            bool supportCancel, bool reportProgress, Task task) :
            this(supportCancel, reportProgress, task, String.Empty)
        {
        }

        public WorkQueueOperation(
                bool supportCancel, bool reportProgress, Task task, String name)
        {
            this.task = task;

            this.Id = String.IsNullOrEmpty(name) ? String.Format("Worker {0}", WorkQueueOperation.TheWorkerIdBase++) : name;

            this.asyncWorkObject = new PlatformTask(supportCancel, reportProgress, null);
            this.asyncWorkObject.StartWork += HandleReadyToStartWork;
        }

        public void Begin()
        {
            lock (locker)
            {
                this.State = WorkQueueOperationState.WarmingUp;

                this.asyncWorkObject.Begin();
            }
        }

        /// <summary>
        /// Cancels the task when there is one, then the platform object.
        /// </summary>
        public void Cancel()
        {
            if (Task != null)
            {
                Task.Cancel();
            }

            this.asyncWorkObject.Cancel();
        }

        public void ReportStateChanged(WorkQueueOperationState state)
        {
            lock (locker)
            {
                this.State = state;
            }

            WorkerToQueueNotificationHandler handler = this.StateChange;
            if (handler != null)
            {
                handler(this, state);
            }
        }

        public bool IsIdle { get { return !this.IsBusy; } }

        /// <summary>
        /// Any state other than Idle counts as busy, so the queue will not begin an operation that
        /// is in WarmingUp, Started or Complete.
        /// </summary>
        public bool IsBusy
        { 
            get
            {
                bool isIdle = this.State == WorkQueueOperationState.Idle;
                var isBusy = !isIdle;
                return isBusy;
            }
        }
        
        public bool WasCancelled
        {
            get
            {
                bool wasCancelled;
                lock (locker)
                {
                    wasCancelled = this.wasCancelled;
                }

                return wasCancelled;
            }
        }

        public bool IsCancellationPending { get { return false; } }

        public String Id { get; private set; }
        public String ClientKey { get; set; }
        public ClientType ClientType { get; set; }

        public TaskType Type { get { return this.task.Type; } }
        public bool IsSingleton { get { return this.task.IsSingleton; } }

        public Task Task { get { return this.task; } }

        private void HandleReadyToStartWork()
        {
            // Unsubscribing first means a repeated StartWork from the platform object cannot begin
            // the task a second time.
            this.asyncWorkObject.StartWork -= HandleReadyToStartWork;

            var workArgs = new WorkQueueOperationArgs(this.asyncWorkObject, this);

            this.task.Begin(workArgs);
        }

        private WorkQueueOperationState State
        {
            get
            {
                WorkQueueOperationState state;

                lock (locker)
                {
                    state = this.state;
                }

                return state;
            }

            set
            {
                lock (locker)
                {
                    this.state = value;
                }
            }
        }
    }
}
