/*
 * Keeps one client's ordered list of background operations and runs them one at a time from the
 * head. QueueWorker builds an operation, places it according to the optional configuration and
 * hooks its StateChange. StartWork begins the head, and each Complete notification removes that
 * operation and begins the next head, so the list drains on its own once started. A dictionary
 * keyed by task type records the node of each queued singleton; it is used both to refuse
 * duplicates and as the anchor for relative placement. StopWork waits for the list to drain and
 * then abandons whatever remains, while every list and dictionary access goes through one lock
 * object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Exceptions;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Task = Nokia.InAppAnalytics.Internal.Queue.Framework.Task;

namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    internal class WorkQueueImpl
    {
        private readonly ClientInfo clientInfo;
        private readonly object locker = new object();
        /// <summary>
        /// Execution order. The head is the operation that is running or will run next. Nodes leave
        /// the list only on completion or through the cleanup in StopWork.
        /// </summary>
        private LinkedList<WorkQueueOperation> workerList = new LinkedList<WorkQueueOperation>();

        // just to help us manage singletons...
        private Dictionary<TaskType, LinkedListNode<WorkQueueOperation>> singletons = new Dictionary<TaskType, LinkedListNode<WorkQueueOperation>>();

        /// <summary>
        /// Raised with the client info, the event kind and optional metadata: the affected
        /// operation, or null when StopWork raises it. ReportQueueEvent is called from inside
        /// locked sections, so handlers may run while locker is held.
        /// </summary>
        public event QueueEventHandler QueueChanged;

        public WorkQueueImpl(ClientInfo clientInfo) {
            this.clientInfo = clientInfo;
        }

        /// <summary>
        /// Begins the head only if it is not already busy, and does nothing on an empty list.
        /// QueueWorker never begins an operation itself, so this must be called after items are
        /// queued.
        /// </summary>
        public void StartWork() {

            LoggingManager.InfoEntry(LogCategory.Queue, "Client: {0}", clientInfo);

            lock (locker) {
                // why do you use Begin() to start the worker, instead of just calling
                // RunWorkerAsync within the framework? exceptions occuring within classes we cannot see - inside RunWorkerAsync will not raise an exception back
                // to the client... which is fine - until we try to reference the result of the worker where the exception actually occurred...
                // named exceptions are never really stored until someone references the exception returned...
                StartNextWorker();
            }

            LoggingManager.InfoExit(LogCategory.Queue, "Client: {0}", clientInfo);
        }

        /// <summary>
        /// Uses the standard total wait from WorkerQueueConstants.
        /// </summary>
        public int StopWork(out Dictionary<TaskType, int> abandonedQueueItems) {
            var count = StopWork(WorkerQueueConstants.MAXIMUM_QUEUE_CLEANUP_PROCESSING_TIME_IN_MS, out abandonedQueueItems);
            return count;
        }

        // stop the queue and return a count of abandoned background items
        public int StopWork(int millisecondTotalToWait, out Dictionary<TaskType, int> abandonedQueueItems) {
            LoggingManager.InfoEntry(LogCategory.Queue, "Queue count: {0}, Client: {1}", Count, clientInfo);
            // The out dictionary is always a fresh instance, and it stays empty when the list
            // drained in time.
            abandonedQueueItems = new Dictionary<TaskType, int>();
            int count;

            var sleepAttempt = 0;
            WorkQueueOperation lastOp = null;
            // For example, 800 ms gives 200 ms steps; sleepAttempt++ <= 4 allows up to five sleeps, so the
            // real wait can reach 1000 ms.
            var stepWaitTime = millisecondTotalToWait / 4;
            // Polls without holding the lock, so completing operations can take it and remove
            // themselves. The loop exits as soon as Count reaches zero.
            while (Count > 0 && sleepAttempt++ <= 4) {
                LoggingManager.Info(LogCategory.Queue, "Queue count: {0}, sleep attempt: {1}/{2}", Count, sleepAttempt, 4);
                Thread.Sleep(stepWaitTime);
            }

            // The return value is what is still queued after the wait; for example, three items
            // left gives 3, with the dictionary filled per type. The singleton map is cleared in
            // every case, so later QueueWorker calls are not refused because of dropped nodes.
            lock (locker) {
                // clean up any incomplete or abandoned stuff...
                count = Count;
                if (count > 0) {
                    CleanUpIncompleteWorkers(abandonedQueueItems);
                }

                singletons.Clear();
            }

            // wait for last worker to finish...

            sleepAttempt = 0;
            while (lastOp != null && lastOp.IsBusy && sleepAttempt++ <= 5) {
                Thread.Sleep(100);
            }

            // QueueEmpty is reported unconditionally here, outside the lock and with null
            // metadata, even when items were abandoned.
            ReportQueueEvent(WorkQueueEvent.QueueEmpty);
            LoggingManager.InfoExit(LogCategory.Queue, "Abandoned: {0} workers, Client: {1}", count, clientInfo);
            return count;
        }

        /// <summary>
        /// Every operation is created with cancellation support on and progress reporting off, and
        /// is stamped with this queue's client key and type. It is returned even if singleton rules
        /// refused it. Such an operation is never hooked or placed in the list, so this queue will
        /// never start it.
        /// </summary>
        public WorkQueueOperation QueueWorker(Task task, WorkQueueOperationConfiguration parameters) {
            LoggingManager.InfoEntry(LogCategory.Queue, "Client: {0}, type: {1}", clientInfo, task != null ? task.Type : 0);
            WorkQueueOperation worker = null;

            lock (locker) {
                worker = new WorkQueueOperation(true, false, task);
                worker.ClientKey = clientInfo.Key;
                worker.ClientType = clientInfo.Type;
                QueueWorkerInternal(worker, parameters);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "Client: {0}, type: {1}", clientInfo, task != null ? task.Type : 0);
            return worker;
        }

        /// <summary>
        /// C# locks are reentrant, so code already inside locker can read this without blocking.
        /// </summary>
        public int Count {
            get {
                lock (locker) {
                    return workerList.Count;
                }
            }
        }

        /// <summary>
        /// Handler for each hooked operation's StateChange, invoked on whatever thread calls that
        /// operation's ReportStateChanged. Only Started for DataUploader tasks and Complete are
        /// acted on; any other state is just logged.
        /// </summary>
        private void HandleWorkerStateChange(WorkQueueOperation worker, WorkQueueOperationState state) {
            if (worker == null) {
                throw new ArgumentNullException("worker");
            }

            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", worker.ToString());

            switch (state) {
                case WorkQueueOperationState.Started:
                    if (worker.Type == TaskType.DataUploader) {
                        ReportQueueEvent(WorkQueueEvent.QueueStartedDataUploader, worker);
                    }
                    break;
                case WorkQueueOperationState.Complete:
                    HandleWorkerComplete(worker);
                    break;
            }

            LoggingManager.InfoExit(LogCategory.Queue, "{0}", worker.ToString());
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't need to rethrow the exception here!")]
        private void HandleWorkerComplete(WorkQueueOperation worker) {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", worker != null ? worker.ToString() : clientInfo.Key);

            // Removal and starting the next head happen under one lock, so no other thread can
            // queue or start an operation between them.
            try {
                LoggingManager.Info(LogCategory.Queue, "Type: {0}, Id: {1}, Client: {2}", worker.Type, worker.Id, clientInfo);
                lock (locker) {
                    RemoveWorker(worker);
                    StartNextWorker();
                }
            } catch (Exception e) {
                if (worker.WasCancelled) {
                    LoggingManager.Critical("Queue worker exception - worker was cancelled - Type: {0}, Id: {1}, Client: {2}, Msg: {3}", worker.Type, worker.Id, clientInfo, e.Message);
                } else {
                    LoggingManager.Critical("Queue worker exception - Type: {0}, Id: {1}, Client: {2}, Msg: {3}", worker.Type, worker.Id, clientInfo, e.Message);
                }
                LoggingManager.Exception(e);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "{0}", worker.ToString());
        }

        /// <summary>
        /// Called only with locker held and a non-empty list; the do-while reads First before any
        /// null check. Each node is unhooked first, so a late Complete can no longer remove nodes
        /// or start the next head. Example: types A, B, A give {A: 2, B: 1}.
        /// </summary>
        private void CleanUpIncompleteWorkers(Dictionary<TaskType, int> abandonedQueueItems) {
            LinkedListNode<WorkQueueOperation> node = workerList.First;

            do {
                UnhookOperation(node.Value);
                // count up the abandonded...
                if (abandonedQueueItems.ContainsKey(node.Value.Type)) {
                    abandonedQueueItems[node.Value.Type]++;
                } else {
                    abandonedQueueItems.Add(node.Value.Type, 1);
                }
                node = node.Next;
            } while (node != null);

            // NOTE: Workaround for BG worker not calling cleanup if item is removed from the list before operation completion.
            //       This way any inactive operation can be cleaned up whether at front of list or not. Cancel is called for safety...
            LoggingManager.Info(LogCategory.Queue, "Queue didn't empty itself... killing everything...");
            // Only the head is sent a cancellation request; the other nodes are dropped as they
            // are.
            var remove = workerList.First.Value;
            remove.Cancel();
            workerList.Clear();
        }

        private void ReportQueueEvent(WorkQueueEvent queueEvent, object metaData = null) {
            LoggingManager.InfoEntry(LogCategory.Queue, "event: {0}, client: {1}", queueEvent, clientInfo);

            // Copying the delegate to a local means an unsubscribe on another thread, between the
            // null check and the call, cannot leave a null to invoke.
            var managementDelegate = QueueChanged;
            if (managementDelegate != null) {
                managementDelegate(clientInfo, queueEvent, metaData);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "event: {0}, client: {1}", queueEvent, clientInfo);
        }

        // is this task singular in nature, if so, are we willing to queue another?
        private bool CheckIfCanQueueSingleton(WorkQueueOperation operation) {
            // Non-singleton tasks always pass. A singleton passes only while no operation of its
            // task type is registered. For example, a second singleton of a type is refused until
            // the first completes and RemoveSingleton drops its entry.
            var passed = true;

            lock (locker) {
                var type = operation.Type;
                var isSingleton = operation.IsSingleton;

                if (isSingleton) {
                    var exists = singletons.ContainsKey(type);
                    passed = exists ? false : true;
                }
            }

            return passed;
        }

        private void HookOperation(WorkQueueOperation worker) {
            worker.StateChange += HandleWorkerStateChange;
        }

        private void UnhookOperation(WorkQueueOperation worker) {
            worker.StateChange -= HandleWorkerStateChange;
        }

        /// <summary>
        /// Called with locker held from QueueWorker. With no configuration the operation is
        /// appended. Otherwise a relative rule is tried first, and the default position is the
        /// fallback.
        /// </summary>
        private void QueueWorkerInternal(WorkQueueOperation worker, WorkQueueOperationConfiguration parameters) {

            LoggingManager.InfoEntry(LogCategory.Queue, "WType: {0}, WID: {1}, QCount: {2}, Client: {3}", worker.Type, worker.Id, workerList.Count, clientInfo);
            var node = new LinkedListNode<WorkQueueOperation>(worker);

            // is the item empty?
            var wasEmpty = Count == 0;

            var canQueueSingleton = CheckIfCanQueueSingleton(worker);
            if (canQueueSingleton) {
                if (parameters == null) {
                    workerList.AddLast(node);
                } else {
                    var usesDefault = true;

                    // first try to use relative rules if any, otherwise try the default positions...
                    if (parameters.RelativePosition != RelativeQueuePosition.NotApplicable) {

                        // relative positioning imposes a rule:
                        // if the relative position is BEFORE, we can only add the task if the reference task has not started executing...

                        var type = parameters.RelativeTask;
                        LinkedListNode<WorkQueueOperation> nodeRelativeTo = null;
                        // Only singleton nodes are in the map, so a relative rule works only
                        // against a queued singleton of RelativeTask. If none is queued, the
                        // default position is used instead.
                        var found = singletons.TryGetValue(type, out nodeRelativeTo);
                        if (found) {
                            LoggingManager.Info(LogCategory.Queue, "Adding WType: {0}, WID: {1}, Client: {2}, relative node is: {3}", worker.Type, worker.Id, clientInfo, nodeRelativeTo.Value);
                            switch (parameters.RelativePosition) {
                                case RelativeQueuePosition.After:
                                    LoggingManager.Info(LogCategory.Queue, "Adding WType: {0} *AFTER* node: {1}", worker.Type, nodeRelativeTo.Value);
                                    workerList.AddAfter(nodeRelativeTo, node);
                                    break;
                                case RelativeQueuePosition.Before:
                                    // Before is honoured only while the reference is idle. Once
                                    // the reference has left Idle, the new node goes right after
                                    // it, so nothing is inserted ahead of an operation that has
                                    // already begun.
                                    var beforeStart = nodeRelativeTo.Value.IsIdle;
                                    if (beforeStart) {
                                        LoggingManager.Info(LogCategory.Queue, "Adding WType: {0} *BEFORE* node: {1} because relative node has yet to start...", worker.Type, nodeRelativeTo.Value);
                                        workerList.AddBefore(nodeRelativeTo, node);
                                    } else {
                                        LoggingManager.Info(LogCategory.Queue, "Adding WType: {0} *AFTER* node: {1} because node is already active -> must go afterwards instead", worker.Type, nodeRelativeTo.Value);
                                        workerList.AddAfter(nodeRelativeTo, node);
                                    }
                                    break;
                                default:
                                    // Unknown enum values throw before the operation is hooked or
                                    // registered. The lock statement releases the lock, and the
                                    // exception reaches QueueWorker's caller.
                                    throw new AnalyticsException(string.Format("WorkerQueue - Unknown relative position: {0}", parameters.RelativePosition));
                            }

                            usesDefault = false;
                        } else {
                            usesDefault = true;
                        }
                    }

                    // switch back to defaults if need be...
                    if (usesDefault) {
                        LoggingManager.Info(LogCategory.Queue, "Adding WType: {0} at default position: {1}", worker.Type, parameters.DefaultPosition);
                        switch (parameters.DefaultPosition) {
                            case DefaultQueuePosition.First:
                                // First puts the node ahead of the current head even if that head
                                // is running. It is begun when StartNextWorker next finds it idle
                                // at the head.
                                workerList.AddFirst(node);
                                break;
                            case DefaultQueuePosition.Last:
                                workerList.AddLast(node);
                                break;
                            default:
                                throw new AnalyticsException(string.Format("WorkerQueue - Unknown default position: {0}", parameters.DefaultPosition));

                        }
                    }
                }

                // Hooking after placement lets the queue hear this operation's Started and
                // Complete notifications. Refused operations never reach this point.
                HookOperation(worker);

                // The node is stored rather than the operation, so later relative inserts can call
                // AddBefore and AddAfter on it directly.
                var canRegister = worker.IsSingleton;
                if (canRegister) {
                    RegisterSingleton(node);
                }

                // notify someone that we have something to do...
                if (wasEmpty) {
                    // QueueNotEmpty fires only on the move from zero to one item, because wasEmpty
                    // was read before insertion.
                    ReportQueueEvent(WorkQueueEvent.QueueNotEmpty, worker);
                }

            } else {
                LoggingManager.Info(LogCategory.Queue, "Cannot queue task as it would violate singleton rules - wType: {0}, WID: {1}, Client: {2}", worker.Type, worker.Id, clientInfo);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "WType: {0}, WID: {1}, QCount: {2}, Client: {3}", worker.Type, worker.Id, workerList.Count, clientInfo);
        }

        /// <summary>
        /// Must be called with locker held. The head is begun only when idle. A busy head is left
        /// alone, and the next head is started from that head's Complete notification.
        /// </summary>
        private void StartNextWorker() {

            var count = workerList.Count;
            LoggingManager.InfoEntry(LogCategory.Queue, "count: {0}, {1}", count, clientInfo);

            // NOTE: Serialize access to queue. Otherwise multiple threads can access the code concurrently passing a same check.

            if (count > 0) {
                var head = workerList.First.Value;
                var name = head.ToString();

                var isBusy = workerList.First.Value.IsBusy;
                LoggingManager.Info(LogCategory.Queue, "head worker: {0}, {1}", name, clientInfo);

                if (!isBusy) {
                    LoggingManager.Info(LogCategory.Queue, "starting head worker: {0}, {1}", name, clientInfo);
                    var newWorker = workerList.First.Value;
                    newWorker.Begin();
                } else {
                    LoggingManager.Info(LogCategory.Queue, "head worker is busy: {0}, {1}", name, clientInfo);
                }
            } else {
                LoggingManager.Info(LogCategory.Queue, "queue is empty, {0}", clientInfo);
            }

            LoggingManager.InfoExit(LogCategory.Queue, "count: {0}, {1}", count, clientInfo);
        }

        /// <summary>
        /// Removes by value with a linear search, so the completed operation is found wherever it
        /// sits, not only at the head. The singleton entry for its type is dropped first, which
        /// frees that type to be queued again.
        /// </summary>
        private void RemoveWorker(WorkQueueOperation worker) {
            lock (locker) {
                RemoveSingleton(worker);

                var found = workerList.Contains(worker);
                if (found) {
                    workerList.Remove(worker);
                } else {
                    LoggingManager.Warn("Operation not found: {0}", worker.Type);
                }

                UnhookOperation(worker);

                // QueueEmpty is raised with the removed operation as metadata, still inside the
                // lock.
                var count = Count;
                if (count == 0) {
                    // notifiy if we are empty -> perhaps the offline store manager may take control...
                    ReportQueueEvent(WorkQueueEvent.QueueEmpty, worker);
                }
            }
        }

        // NOTE: used from locked context...
        private void RemoveSingleton(WorkQueueOperation worker) {
            // Nested inside RemoveWorker's lock; taking locker again on the same thread does not
            // block because C# locks are reentrant.
            lock (locker) {
                var isSingleton = worker.IsSingleton;
                if (isSingleton) {
                    var type = worker.Type;
                    if (singletons.ContainsKey(type)) {
                        singletons.Remove(type);
                    }
                }
            }
        }

        // NOTE: used from locked context...
        private void RegisterSingleton(LinkedListNode<WorkQueueOperation> node) {
            // A duplicate type is only logged, and the first registered node stays as the anchor.
            // CheckIfCanQueueSingleton normally prevents the duplicate.
            lock (locker) {
                var type = node.Value.Type;
                if (!singletons.ContainsKey(type)) {
                    singletons.Add(type, node);
                } else {
                    LoggingManager.Warn("Singleton is being registered, but already exists?!: {0}", type);
                }
            }
        }
    }
}
