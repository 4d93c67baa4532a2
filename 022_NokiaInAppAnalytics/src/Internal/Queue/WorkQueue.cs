/*
 * Wraps a generic work queue for a single client. Each public QueueWorker method builds an
 * analytics task bound to the shared Analytics instance, enqueues it with a placement rule and
 * then calls StartWork. Most tasks are placed ahead of a queued data-upload task, while the
 * uploader itself and the sending-complete report use their own placement. Change events from the
 * inner queue are relayed to QueueChanged subscribers, whose handler list is updated without
 * locks. Clear stops the queue and reports how many log-event tasks were dropped.
 */
using System;
using System.Collections.Generic;

using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal.Queue.Private;
using Nokia.InAppAnalytics.Internal.Queue.Tasks;

namespace Nokia.InAppAnalytics.Internal.Queue
{
    /// <summary>
    /// The sole purpose of this work queue wrapper is to translate the
    /// generic work queue to understand'ish the Analytics related work
    /// tasks.
    /// 
    /// Also, limits the interface to expose only Analytics Client QueuWorkers.
    /// </summary>
    internal class WorkQueue
    {
        /// <summary>
        /// Backing delegate for QueueChanged. It is replaced only through atomic compare-exchange
        /// in the accessors and is copied to a local before it is invoked.
        /// </summary>
        private QueueEventHandler queueChanged;
        private readonly WorkQueueImpl queue;
        private readonly Analytics analytics;
        private readonly ClientInfo clientInfo;

        public event QueueEventHandler QueueChanged
        {
            // Lock-free add: combine the current snapshot with the new handler and publish the
            // result only if the field still holds that snapshot. If another thread changed it in
            // between, CompareExchange returns the newer value and the loop retries against it, so
            // a concurrent subscription is not overwritten.
            add
            {
                QueueEventHandler comparand = this.queueChanged;
                QueueEventHandler handler;
                do
                {
                    handler = comparand;
                    QueueEventHandler combined = (QueueEventHandler)Delegate.Combine(handler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<QueueEventHandler>(ref this.queueChanged, combined, handler);
                }
                while (comparand != handler);
            }
            // Same retry loop as add, using Delegate.Remove. Removing a handler that was never
            // added leaves the list unchanged, and the exchange then succeeds on the first pass.
            remove
            {
                QueueEventHandler comparand = this.queueChanged;
                QueueEventHandler handler;
                do
                {
                    handler = comparand;
                    QueueEventHandler remaining = (QueueEventHandler)Delegate.Remove(handler, value);
                    comparand = System.Threading.Interlocked.CompareExchange<QueueEventHandler>(ref this.queueChanged, remaining, handler);
                }
                while (comparand != handler);
            }
        }

        /// <summary>
        /// Create new instance of WorkQueue for Analytics Client.
        /// </summary>
        /// <param name="clientInfo">clientInfo information</param>
        public WorkQueue(ClientInfo clientInfo, Analytics analytics)
        {
            this.analytics = analytics;
            this.clientInfo = clientInfo;
            // One inner queue per wrapper, keyed to this client. Its events reach outside
            // subscribers only through HandleQueueChanged, so listeners attach to this wrapper's
            // QueueChanged.
            this.queue = new WorkQueueImpl(clientInfo);
            this.queue.QueueChanged += HandleQueueChanged;
        }

        #region public methods

        /// <summary>
        /// Queue worker initialize function.
        /// </summary>
        public void QueueWorkerInitialize()
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            // Every queueing method follows the same order: build the task, choose its placement,
            // enqueue it, then call StartWork.
            TaskInitialize task = new TaskInitialize(analytics);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for starting a session.
        /// </summary>
        public void QueueWorkerSessionStart(AnalyticsAsyncStartData startData)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskSessionStart task = new TaskSessionStart(analytics, startData);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for logging an event.
        /// </summary>
        public void QueueWorkerLogEvent(AnalyticsEventData eventData)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskLogEvent task = new TaskLogEvent(analytics, eventData);
            // With the sender-gated placement, this event is put ahead of any upload task already
            // waiting in the queue.
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }
        
        /// <summary>
        /// Queue worker for caching a json analytics to the cache.
        /// </summary>
        /// <param name="jsonAnalytics">json analytics to be cached.</param>
        public void QueueWorkerCacheWrite(JSONAnalytics jsonAnalytics)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskCacheWrite task = new TaskCacheWrite(analytics, jsonAnalytics);

            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for sending queued json sessions to the server
        /// (optionally including the current session).
        /// </summary>
        public void QueueWorkerDataUploader()
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "Work queue count: {0}, client: {1}", queue.Count, clientInfo);
            TaskDataUploader task = new TaskDataUploader(analytics);
            // Default placement, unlike the gated methods, so the uploader is not positioned
            // relative to another uploader task.
            WorkQueueOperationConfiguration queueOperation = new WorkQueueOperationConfiguration();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for propagating consent change to the server.
        /// </summary>
        public void QueueWorkerConsentPropagator(AnalyticsConsentStatus status)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskConsentChanged task = new TaskConsentChanged(analytics, status);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for propagating application language update to server.
        /// </summary>
        public void QueueWorkerAppLanguagePropagator(string language)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskAppLanguagePropagator task = new TaskAppLanguagePropagator(analytics, language);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue anonymous mode propagating task.
        /// </summary>
        /// <param name="anonymousMode">anonymous mode status</param>
        public void QueueWorkerAnonymousPropagator(bool anonymousMode)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskAnonymousPropagator task = new TaskAnonymousPropagator(analytics, anonymousMode);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }
        
        /// <summary>
        /// Queue anonymous mode propagating task after a configuration change.
        /// </summary>
        public void QueueWorkerAnonymousPropagatorAfterOTAConfigChange()
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            // This overload passes no mode value, unlike QueueWorkerAnonymousPropagator.
            TaskAnonymousPropagator task = new TaskAnonymousPropagator(analytics);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for app version update propagation.
        /// </summary>
        public void QueueWorkerAppInfoPropagator(ClientInfo appInfo)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            TaskAppInfoPropagator task = new TaskAppInfoPropagator(analytics, appInfo);
            WorkQueueOperationConfiguration queueOperation = SenderGatedQueueParameters();
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        /// <summary>
        /// Queue worker for sending a report sending complete event.
        /// </summary>
        /// <param name="sendStatusArgs"></param>
        public void QueueReportSendingComplete(AnalyticsSendStatusArgs sendStatusArgs)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "{0}", sendStatusArgs);
            TaskReportSendingComplete task = new TaskReportSendingComplete(analytics, sendStatusArgs);
            // Placed last, so this report follows every task already queued, including a waiting
            // uploader.
            WorkQueueOperationConfiguration queueOperation = new WorkQueueOperationConfiguration(DefaultQueuePosition.Last);
            queue.QueueWorker(task, queueOperation);
            queue.StartWork();
            LoggingManager.InfoExit(LogCategory.Queue, "");
        }

        public int Clear()
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "");
            Dictionary<TaskType, int> abandoned;
            // StopWork reports, per task type, how many tasks were abandoned, and only the
            // LogEvent count is returned. For example, {LogEvent: 3, DataUploader: 1} returns 3,
            // while a null result or one with no LogEvent entry returns 0.
            queue.StopWork(out abandoned);
            int count = 0;
            if (abandoned != null && abandoned.ContainsKey(TaskType.LogEvent))
            {
                count = abandoned[TaskType.LogEvent];
            }
            LoggingManager.InfoExit(LogCategory.Queue, "abandoned count: {0}", count);
            return count;
        }

        /// <summary>
        /// Count of work items in the queue.
        /// </summary>
        public int Count
        {
            get
            {
                // Reads the inner queue's count at call time, so the value can change right after
                // it is returned while tasks are running.
                int count = this.queue.Count;
                return count;
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Places the new task before a queued TaskType.DataUploader task. A fresh configuration
        /// object is built on each call.
        /// </summary>
        private static WorkQueueOperationConfiguration SenderGatedQueueParameters()
        {
            WorkQueueOperationConfiguration queueOperation = 
                    new WorkQueueOperationConfiguration(RelativeQueuePosition.Before, TaskType.DataUploader);
            return queueOperation;
        }

        #endregion
        #region private eventhandlers



        /// <summary>
        /// Runs for each change event raised by the inner queue and passes the client, event and
        /// metadata to subscribers unchanged.
        /// </summary>
        private void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            LoggingManager.InfoEntry(LogCategory.Queue, "event: {0}, client: {1}", queueEvent, client);
            // Copying to a local first means a handler removed on another thread between the null
            // check and the call cannot turn the invocation into a call on null.
            QueueEventHandler qchanged = this.queueChanged;
            if (qchanged != null)
            {
                qchanged(client, queueEvent, metaData);
            }
            LoggingManager.InfoExit(LogCategory.Queue, "event: {0}, client: {1}", queueEvent, client);
        }
        #endregion

    }
}
