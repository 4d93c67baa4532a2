/*
 * Gives each kind of analytics work its own enqueue method on top of WorkQueueImpl. Each method
 * builds the task, picks a placement configuration, queues the task and then calls StartWork, so
 * the head begins if the queue was idle. Most tasks are sender-gated: they are placed before a
 * queued data-sender singleton that has not yet begun. The data sender and the send-completion
 * report go to the end, and data migration goes to the front. Queue events from the implementation
 * are re-raised unchanged to this class's QueueChanged listeners, and Clear shuts the queue down
 * and reports how many log-event tasks were dropped.
 */
using System;
using System.Collections.Generic;

using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Queue.Tasks;
using Nokia.Analytics.Internal.Queue.Private;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;

namespace Nokia.Analytics.Internal.Queue
{
    internal class WorkQueue
    {
        /// <summary>
        /// Chooses where a consent-change task is placed: InOrder uses the sender-gated placement,
        /// while the other value anchors the task before a queued session-start singleton.
        /// </summary>
        public enum ConsentPropagationPosition
        {
            InOrder,
            BeforeSessionStartDuringInitialization,
        }

        private QueueEventHandler QueueEvent;


        /// <summary>
        /// Created in the constructor and subscribed to once, so every event it raises reaches
        /// HandleQueueChanged for the lifetime of this object.
        /// </summary>
        private readonly WorkQueueImpl queue = null;
        /// <summary>
        /// Passed to every task this class creates.
        /// </summary>
        private readonly AnalyticsHandle analytics = null;
        private readonly ClientInfo clientInfo = null;


        public WorkQueue(ClientInfo clientInfo, AnalyticsHandle analytics)
        {
            this.analytics = analytics;
            this.clientInfo = clientInfo;

            this.queue = new WorkQueueImpl(clientInfo);
            this.queue.QueueChanged += HandleQueueChanged;
        }

        public event QueueEventHandler QueueChanged
        {
            add { this.QueueEvent += value; }
            remove { this.QueueEvent -= value; }
        }

        /// <summary>
        /// As in the other enqueue methods, StartWork follows the enqueue; it begins the head only
        /// when the head is idle, so work already running is not disturbed.
        /// </summary>
        public void QueueWorkerInitialize()
        {
            TaskInitialize task = new TaskInitialize(this.analytics);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerSessionStart(AnalyticsAsyncStartData startData)
        {
            TaskSessionStart task = new TaskSessionStart(this.analytics, startData);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerSessionStop(String screenName, string stopReason)
        {
            TaskSessionStop task = new TaskSessionStop(this.analytics, screenName, stopReason);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerLogEvent(AnalyticsEventData eventData)
        {
            TaskLogEvent task = new TaskLogEvent(this.analytics, eventData);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerCacheWrite(JSONAnalytics jsonAnalytics = null)
        {
            TaskCacheWrite task = new TaskCacheWrite(this.analytics, jsonAnalytics);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        /// <summary>
        /// The data sender uses the default configuration, so it goes to the end of the queue with
        /// no anchor; tasks queued later with the sender-gated placement can then be inserted ahead
        /// of it while it is still idle.
        /// </summary>
        public void QueueWorkerDataSender()
        {
            TaskDataSender task = new TaskDataSender(this.analytics);

            WorkQueueOperationConfiguration queueParams = new WorkQueueOperationConfiguration();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerConsentPropagator(
            ConsentState consent,
            ConsentPropagationPosition position = ConsentPropagationPosition.InOrder)
        {
            TaskConsentChanged task = new TaskConsentChanged(this.analytics, consent, null);

            WorkQueueOperationConfiguration queueParams = null;
            // Any value other than BeforeSessionStartDuringInitialization, including values
            // outside the enum, gets the sender-gated placement.
            switch (position)
            {
                case ConsentPropagationPosition.InOrder:
                default:
                    queueParams = SenderGatedQueueParameters();
                    break;
                case ConsentPropagationPosition.BeforeSessionStartDuringInitialization:
                    // Placed before a queued session-start singleton if that task is still idle,
                    // right after it if it has begun, and at the end when no session start is
                    // registered.
                    queueParams = QueueParamsForConsentChangeDetectionBeforeSessionStart();
                    break;
            }

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerConsentPropagatorAfterAppActivation(
            ConsentState consent, string appActivationScreenName)
        {
            TaskConsentChanged task = new TaskConsentChanged(
                this.analytics, consent, appActivationScreenName);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerAppLanguagePropagator(String language)
        {
            TaskAppLanguagePropagator task = new TaskAppLanguagePropagator(this.analytics, language);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerNokiaAccountIdPropagator(String nokiaAccountId)
        {
            TaskNokiaAccountIdPropagator task = new TaskNokiaAccountIdPropagator(this.analytics, nokiaAccountId);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerIMEIPropagator(String IMEI)
        {
            TaskIMEIPropagator task = new TaskIMEIPropagator(this.analytics, IMEI);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();

        }

        public void QueueWorkerIMSIPropagator(
            String homeMCC, String homeMNC, String networkMCC, String networkMNC )
        {
            TaskIMSIPropagator task = new TaskIMSIPropagator(
                this.analytics, homeMCC, homeMNC, networkMCC, networkMNC);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerAnonymousPropagator(bool anonymousMode)
        {
            TaskAnonymousPropagator task = new TaskAnonymousPropagator(this.analytics, anonymousMode);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerAnonymousPropagatorAfterOTAConfigChange()
        {
            TaskAnonymousPropagator task = new TaskAnonymousPropagator(this.analytics);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerAppInfoPropagator(ClientInfo appInfo)
        {
            TaskAppInfoPropagator task = new TaskAppInfoPropagator(this.analytics, appInfo);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerReportSendingComplete(AnalyticsSendStatusArgs sendStatusArgs)
        {
            TaskReportSendingComplete task = new TaskReportSendingComplete(this.analytics, sendStatusArgs);

            // Goes to the end without a relative anchor, so it is not moved ahead of a waiting
            // data sender.
            WorkQueueOperationConfiguration queueParams = new WorkQueueOperationConfiguration(
                DefaultQueuePosition.Last);

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerAppActivated(string screenName)
        {
            TaskAppActivated task = new TaskAppActivated(this.analytics, screenName);

            WorkQueueOperationConfiguration queueParams = WorkQueue.SenderGatedQueueParameters();

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        public void QueueWorkerMigrateData()
        {
            TaskMigrateData task = new TaskMigrateData(
                this.analytics);

            // Placed at the head, ahead of everything already queued, so the StartWork call below
            // begins it.
            WorkQueueOperationConfiguration queueParams = new WorkQueueOperationConfiguration(
                DefaultQueuePosition.First);

            this.queue.QueueWorker(task, queueParams);

            this.queue.StartWork();
        }

        /// <summary>
        /// Stops the queue, waiting up to the configured cleanup time, and returns only the number
        /// of abandoned LogEvent tasks. For example, 3 abandoned LogEvent tasks and 1 CacheWrite
        /// give 3, and an empty queue gives 0.
        /// </summary>
        public int Clear()
        {
            Dictionary<TaskType,int> abandonedQueueItems;
            this.queue.StopWork(out abandonedQueueItems);
            int remainingLogEventCount = 0;
            if (abandonedQueueItems != null &&
                abandonedQueueItems.ContainsKey( TaskType.LogEvent ) )
            {
                remainingLogEventCount = abandonedQueueItems[TaskType.LogEvent];
            }

            return remainingLogEventCount;

        }

        /// <summary>
        /// Reads the implementation's count under its lock; the value can change as soon as it
        /// returns, because operations complete and remove themselves independently.
        /// </summary>
        public int Count
        {
            get
            {
                int count = this.queue.Count;

                return count;
            }
        }

        // If queued, the datasender task should always run after other more relevant work items,
        // for scenarios where both types of task are in the queue at the same time.
        private static WorkQueueOperationConfiguration SenderGatedQueueParameters()
        {
            // Anchors on the DataSender type: before it while it is still idle, after it once it
            // has begun, and at the end when no data-sender singleton is registered.
            var queueParams = new WorkQueueOperationConfiguration(
                RelativeQueuePosition.Before,
                TaskType.DataSender);

            return queueParams;
        }

        private static WorkQueueOperationConfiguration QueueParamsForConsentChangeDetectionBeforeSessionStart()
        {
            var queueParams = new WorkQueueOperationConfiguration(
                RelativeQueuePosition.Before,
                TaskType.SessionStart);

            return queueParams;
        }


        /// <summary>
        /// Forwards the client, event and metadata unchanged; the local copy of the delegate keeps
        /// a concurrent unsubscription from causing a null call.
        /// </summary>
        private void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            // re-broadcast the event to our clients
            QueueEventHandler handler = this.QueueEvent;
            if (handler != null)
            {
                handler(client, queueEvent, metaData);
            }
        }
    }
}
