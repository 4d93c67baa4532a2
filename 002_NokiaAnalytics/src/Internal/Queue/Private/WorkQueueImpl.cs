/*
 * Runs queued analytics tasks for a single client in list order by beginning the head operation.
 * Callers add operations through QueueWorker and then call StartWork, which begins the head if it
 * is not already busy. Each queued operation is hooked to HandleWorkerStateChange, so when it
 * reports Complete the queue removes it and begins the new head; each finished operation therefore
 * starts the next. The list and the singleton map share one lock, which can be taken again by the
 * thread that already holds it because C# Monitor locks are reentrant. QueueChanged tells
 * listeners when the queue goes from empty to non-empty, when it becomes empty, and when a data
 * sender starts. StopWork waits a bounded time for the list to drain, then unhooks and drops
 * whatever remains and reports the counts per task type.
 */
using System;
using System.Collections.Generic;

using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics.Internal.Queue.Private
{
    internal class WorkQueueImpl
    {
        /// <summary>
        /// Backing delegate for QueueChanged; ReportQueueEvent copies it to a local before invoking
        /// it.
        /// </summary>
        private QueueEventHandler QueueEvent;

        /// <summary>
        /// Guards workerList and singletons. Count, CheckIfCanQueueSingleton and RemoveWorker take
        /// it again while their callers already hold it, which works because the lock is reentrant
        /// on the same thread.
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// Supplies the key and type stamped on each new operation, and is passed as the sender of
        /// every queue event.
        /// </summary>
        private readonly ClientInfo clientInfo = null;

        /// <summary>
        /// Holds the queue in execution order. StartNextWorker looks only at the head, so the head
        /// is the operation that is running or the next one to begin.
        /// </summary>
        private LinkedList<WorkQueueOperation> workerList =
            new LinkedList<WorkQueueOperation>();

        /// <summary>
        /// Maps a task type to the list node of its queued singleton. This limits singletons to one
        /// per type and provides the anchors that relative placement looks up. Entries go away when
        /// their operation is removed or when StopWork clears the queue.
        /// </summary>
        private Dictionary<TaskType, LinkedListNode<WorkQueueOperation>> singletons =
            new Dictionary<TaskType, LinkedListNode<WorkQueueOperation>>();

        public WorkQueueImpl(ClientInfo clientInfo)
        {
            this.clientInfo = clientInfo;
        }

        public event QueueEventHandler QueueChanged
        {
            add { this.QueueEvent += value; }
            remove { this.QueueEvent -= value; }
        }

        /// <summary>
        /// Begins the head operation if it is idle and does nothing when the head is already
        /// running, so callers can follow every enqueue with it without restarting work in
        /// progress.
        /// </summary>
        public void StartWork()
        {
            lock (locker)
            {
                StartNextWorker();
            }
        }

        public int StopWork(out Dictionary<TaskType,int> abandonedQueueItems )
        {
            // Uses the configured maximum cleanup time as the total drain wait and returns how
            // many operations were still queued when the wait ended.
            int timeToWaitForDrain = WorkerQueueConstants.MAXIMUM_QUEUE_CLEANUP_PROCESSING_TIME_IN_MS;

            int prevWorkCount = StopWork( timeToWaitForDrain, out abandonedQueueItems );

            return prevWorkCount;
        }

        public int StopWork(int millisecondTotalToWait, out Dictionary<TaskType, int> abandonedQueueItems)
        {
            abandonedQueueItems = new Dictionary<TaskType, int>();
            int prevWorkCount = 0;
            {
                // Splits the total wait into four equal sleeps (2000 ms gives 500 ms each) and
                // stops as soon as the queue drains; because of integer division, totals below 4
                // ms give zero-length sleeps.
                var remainingTime = millisecondTotalToWait; var totalNumberOfWaits = 4;
                int tryCount = 1; var timeToWait = remainingTime / totalNumberOfWaits;
                // The waits run without holding locker, so completing operations can still remove
                // themselves and start the next one while this thread sleeps.
                while (this.Count > 0 && tryCount++ <= totalNumberOfWaits)
                {
                    PlatformThread.Sleep(timeToWait);
                }
            }

            // And then barge in and clean up
            lock (locker)
            {
                // Reading the count under the lock makes it match the list that is cleaned up and
                // the value returned to the caller.
                prevWorkCount = this.Count;
                if (prevWorkCount > 0)
                {
                    // Called only when the list is non-empty, because the cleanup's do-while loop
                    // reads the first node before checking it.
                    CleanUpIncompleteWorkers(abandonedQueueItems);
                }

                // Cleared even when the list was already empty, so no stale anchors or singleton
                // blocks carry over into later enqueues.
                singletons.Clear();
            }

            // Raised after the lock is released and on every call, even when nothing was queued,
            // so listeners see QueueEmpty at shutdown.
            this.ReportQueueEvent(WorkQueueEvent.QueueEmpty);

            return prevWorkCount;
        }

        public WorkQueueOperation QueueWorker( Task task, WorkQueueOperationConfiguration parameters )
        {
            WorkQueueOperation worker = null;

            lock (locker)
            {
                // Operations created here support cancellation and do not report progress.
                worker = new WorkQueueOperation(true, false, task);
                worker.ClientKey = this.clientInfo.Key;
                worker.ClientType = this.clientInfo.Type;

                // The operation is returned even when the duplicate-singleton check keeps it out
                // of the queue; in that case it is never hooked or begun.
                this.QueueWorkerInternal(worker, parameters);
            }

            return worker;
        }

        /// <summary>
        /// Takes the lock itself, so it can be read from any thread and also from inside methods
        /// that already hold the lock.
        /// </summary>
        public int Count
        {
            get
            {
                int count;
                lock (locker)
                {
                    count = this.workerList.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Called through each hooked operation's StateChange event, on whatever thread that
        /// operation reports from. WarmingUp is ignored, Started raises QueueStartedDataUploader
        /// with the operation as metadata only for data-sender tasks, and Complete removes the
        /// operation and begins the next; other states are not handled.
        /// </summary>
        private void HandleWorkerStateChange(WorkQueueOperation worker, WorkQueueOperationState state )
        {
            if ( worker == null )
            {
                throw new ArgumentNullException( "worker" );
            }

            switch( state )
            {
                case WorkQueueOperationState.WarmingUp:
                    break;
                case WorkQueueOperationState.Started:
                    if ( worker.Type == TaskType.DataSender )
                    {
                        this.ReportQueueEvent( WorkQueueEvent.QueueStartedDataUploader, worker );
                    }
                    break;
                case WorkQueueOperationState.Complete:
                    this.HandleWorkerComplete(worker);
                    break;

            }
        }

        /// <summary>
        /// Removing the operation and starting the next happen under one lock hold, so no enqueue
        /// can run in between and see a finished head that has not yet been replaced. Any exception
        /// from these steps or from queue event handlers is discarded here instead of being thrown
        /// back into the completing operation's state report.
        /// </summary>
        private void HandleWorkerComplete(WorkQueueOperation worker)
        {
            try
            {
                lock (this.locker)
                {
                    this.RemoveWorker(worker);

                    this.StartNextWorker();
                }
            }
            catch( Exception )
            {
            }
        }

        /// <summary>
        /// Requires a non-empty list. Every operation is unhooked first, so a late Complete report
        /// cannot remove entries or begin more work. Each one is also tallied by type: two LogEvent
        /// operations and one DataSender give {LogEvent: 2, DataSender: 1}.
        /// </summary>
        private void CleanUpIncompleteWorkers(Dictionary<TaskType, int> abandonedQueueItems)
        {
            // For units testing to postmortem the actual abandoned work items left at shutdown, if any
            var node = this.workerList.First;
            do
            {
                // unhook all
                UnhookOperation(node.Value);
                if (abandonedQueueItems.ContainsKey(node.Value.Type))
                {
                    abandonedQueueItems[node.Value.Type] += 1;
                }
                else
                {
                    abandonedQueueItems.Add(node.Value.Type, 1);
                }
                node = node.Next;
            }
            while (node != null);

            // cancel the first (and only the first because we just want to close shop and stop running)
            var worker = this.workerList.First.Value;
            // The head is the only operation StartNextWorker begins, so the operations behind it
            // have not been started.
            worker.Cancel();

            this.workerList.Clear();
        }

        /// <summary>
        /// Copying the delegate to a local means a listener that removes itself between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        private void ReportQueueEvent(WorkQueueEvent queueEvent, object metaData = null )
        {
            QueueEventHandler handler = this.QueueEvent;
            if (handler != null)
            {
                handler(this.clientInfo, queueEvent, metaData );            
            }
        }

        /// <summary>
        /// Returns false only for a singleton whose type already has a registered entry;
        /// non-singleton operations are always allowed.
        /// </summary>
        private bool CheckIfCanQueueSingleton(WorkQueueOperation operation)
        {
            bool allowQueueWork = true;
            TaskType kind;
            bool isSingleton;
            bool tryingToQueueADuplicateSingleton;

            lock (locker)
            {
                kind = operation.Type;
                isSingleton = operation.IsSingleton;

                if (isSingleton)
                {
                    tryingToQueueADuplicateSingleton = this.singletons.ContainsKey(kind);

                    if (tryingToQueueADuplicateSingleton)
                    {
                        allowQueueWork = false;
                    }
                }
            }

            return allowQueueWork;
        }

        private void HookOperation(WorkQueueOperation worker)
        {
            worker.StateChange += HandleWorkerStateChange;
        }

        private void UnhookOperation(WorkQueueOperation worker)
        {
            worker.StateChange -= HandleWorkerStateChange;
        }

        /// <summary>
        /// Expects the caller to hold locker. previousCount is taken before insertion, so
        /// QueueNotEmpty fires only when the count goes from zero to one.
        /// </summary>
        private void QueueWorkerInternal(WorkQueueOperation worker, WorkQueueOperationConfiguration parameters)
        {
            var workerNode = new LinkedListNode<WorkQueueOperation>(worker);
            var previousCount = this.Count;

            bool allowQueueWork = CheckIfCanQueueSingleton(worker);

            if (allowQueueWork)
            {
                bool useDefaultQueuePosition;

                // Without a configuration, the operation goes to the end of the queue.
                if (parameters == null)
                {
                    this.workerList.AddLast(workerNode);
                }
                else
                {
                    useDefaultQueuePosition = true;

                    // See if we are supposed to put this task at a specific location in the queue
                    if (parameters.RelativePosition != RelativeQueuePosition.NotApplicable)
                    {
                        // see if the requested task is present and supports the request
                        TaskType relativeTask = parameters.RelativeTask;
                        LinkedListNode<WorkQueueOperation> relativeNode = null;

                        // The anchor is found only if an operation of the requested type was
                        // registered as a singleton; other queued operations of that type are not
                        // searched.
                        if (this.singletons.TryGetValue(relativeTask, out relativeNode))
                        {
                            switch (parameters.RelativePosition)
                            {
                                case RelativeQueuePosition.After:
                                    this.workerList.AddAfter(relativeNode, workerNode);
                                    break;

                                case RelativeQueuePosition.Before:
                                    // A target that has left Idle was begun as the head. Inserting
                                    // the new node before it would make the new node the head, and
                                    // StartNextWorker would then begin it alongside the target, so
                                    // in that case it goes directly after the target.
                                    if (relativeNode.Value.IsIdle)
                                    {
                                        this.workerList.AddBefore(relativeNode, workerNode);
                                    }
                                    else
                                    {
                                        this.workerList.AddAfter(relativeNode, workerNode);
                                    }
                                    break;

                                default:
                                    // When this throws, the operation is neither queued nor
                                    // hooked, and the enclosing lock statement releases locker as
                                    // the exception propagates.
                                    throw new AnalyticsException(
                                        string.Format("WorkerQueue - Unknown relative position: {0}", 
                                        parameters.RelativePosition));
                            }

                            useDefaultQueuePosition = false;
                        }
                        else
                        {
                            //fall back to default position because we couldn't find the requested task
                            useDefaultQueuePosition = true;
                        }
                    }

                    // Reached when no relative position was requested or its anchor was not
                    // registered. For example, a sender-gated task with no data sender queued
                    // lands at DefaultPosition, which is Last for that configuration.
                    if (useDefaultQueuePosition)
                    {
                        switch (parameters.DefaultPosition)
                        {
                            case DefaultQueuePosition.First:
                                this.workerList.AddFirst(workerNode);
                                break;

                            case DefaultQueuePosition.Last:
                                this.workerList.AddLast(workerNode);
                                break;

                            default:
                                throw new AnalyticsException(
                                    String.Format("WorkerQueue - Unknown default position: {0}", parameters.DefaultPosition));
                        }
                    }
                }

                // Hooking happens only after insertion succeeds, so the completion handler never
                // sees an operation that is not in the list.
                this.HookOperation(worker);

                if (worker.IsSingleton)
                {
                    // Registered after the node is in workerList, because later AddBefore and
                    // AddAfter calls need a node that belongs to this list.
                    this.RegisterSingleton(workerNode);
                }

                if (previousCount == 0)
                {
                    this.ReportQueueEvent(WorkQueueEvent.QueueNotEmpty, worker);
                }

                this.DumpQueue(String.Format(" AFTER QUEUING ({0})", worker.Task.GetType().Name));
            }
        }

        /// <summary>
        /// Expects locker to be held. Only the head is examined, and nothing happens if it has
        /// already left Idle, so repeated calls never begin it twice.
        /// </summary>
        private void StartNextWorker()
        {
            var workerCount = this.workerList.Count;

            this.DumpQueue(" BEFORE STARTING NEXT OP");
            if (workerCount > 0)
            {
                var headWorker = this.workerList.First.Value;

                headWorker.ToString();

                if (!this.workerList.First.Value.IsBusy)
                {
                    var theWorker = this.workerList.First.Value;
                    theWorker.Begin();
                }
            }
        }

        /// <summary>
        /// Removes the singleton entry, drops the operation from the list and unhooks it, then
        /// raises QueueEmpty with the operation as metadata once the list is empty;
        /// HandleWorkerComplete begins the new head afterwards.
        /// </summary>
        private void RemoveWorker(WorkQueueOperation worker)
        {
            lock (locker)
            {
                this.RemoveSingleton(worker);

                if (this.workerList.Contains(worker))
                {
                    this.workerList.Remove(worker);
                }

                this.UnhookOperation(worker);

                int calcWorkerCount = Count;
                if (calcWorkerCount == 0)
                {
                    this.ReportQueueEvent(WorkQueueEvent.QueueEmpty, worker);
                }
            }
        }

        /// <summary>
        /// Removes the map entry for the operation's type only when the operation is a singleton; a
        /// type with no entry is left alone.
        /// </summary>
        private void RemoveSingleton(WorkQueueOperation worker)
        {
            bool isSingleton;
            TaskType kind;

            lock (locker)
            {
                isSingleton = worker.IsSingleton;

                if (isSingleton)
                {
                    kind = worker.Type;

                    if (this.singletons.ContainsKey(kind))
                    {
                        this.singletons.Remove(kind);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the first node registered for a type and ignores later ones, although
        /// CheckIfCanQueueSingleton normally rejects a second operation of that type earlier.
        /// </summary>
        private void RegisterSingleton(LinkedListNode<WorkQueueOperation> node)
        {
            TaskType kind;

            lock (locker)
            {
                kind = node.Value.Type;
                if (!this.singletons.ContainsKey(kind))
                {
                    this.singletons.Add(kind, node);
                }
            }
        }

        private void DumpQueue(String postfix = "")
        {
	        var cnt = this.workerList.Count;

	        if (cnt > 0)
	        {
		        var next = this.workerList.First;
                while (next != null)
		        {
			        var op = next.Value;

			        var str = op.Task.ToString();
			        next = next.Next;
		        }
	        }
        }
    }
}
