/*
 * Drives the library's own metrics through a fixed sequence of analytics steps, moving one step
 * each time the metrics client's work queue reports empty. SpinUp creates the internal analytics
 * instance, subscribes to queue changes and starts initialization. Each later QueueEmpty callback
 * for the metrics client is queued and handled by ProcessNow, which calls StartNextState to make
 * the next transition. The path runs from initializing, through an optional bootstrap session when
 * an over-the-air config request is needed, to a data-load session that replays stored metric
 * events, then back to idle with the instance removed. One lock guards the state, the callback
 * queue and the disposal flags, and disposal forces the machine back to idle.
 */
namespace Nokia.InAppAnalytics.Internal.Metrics
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using API;
    using Constants;
    using Data.Framework;
    using Enums;
    using Logging;
    using Nokia.InAppAnalytics.Internal.Queue;
    using Nokia.InAppAnalytics.Internal.Storage;

    /// <summary>
    /// Each cycle starts in SpinUp and ends when StartStateSpinningDown returns the machine to
    /// Idle, so SpinUp can start a new cycle after the previous one finishes.
    /// </summary>
    internal class MetricEventCommitter : IDisposable
    {
        /// <summary>
        /// The only lock in the class. Monitor locks are reentrant, so the nested locks taken by
        /// StartNextState, ChangeState and ProcessAsync on a thread that already holds it do not
        /// deadlock.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Holds one entry per QueueEmpty callback not yet finished. The head entry belongs to the
        /// step being run, and ProcessNow removes it when that step ends, so a non-empty queue
        /// means a step is in progress or waiting.
        /// </summary>
        private Queue<QueueCallbackState> pendingCallbacks = new Queue<QueueCallbackState>();
        /// <summary>
        /// Starts as Idle, the first enum member and the field's default value, which is what lets
        /// the first SpinUp proceed.
        /// </summary>
        private State state;

        /// <summary>
        /// Created in SpinUp and set back to null by ProcessCleanup, so it is non-null only while a
        /// cycle is active.
        /// </summary>
        private Analytics analytics;

        private readonly MetricStoreProxy storeProxy;
        private readonly MetricConfiguration configuration;

        private bool isDisposed;
        /// <summary>
        /// True only while ProcessNow runs a step. Dispose checks it so that it does not remove the
        /// analytics instance underneath that step.
        /// </summary>
        private bool isProcessing;

        private class QueueCallbackState
        {
            public QueueCallbackState(string clientKey, ClientType clientType)
            {
                this.ClientKey = clientKey;
                this.ClientType = clientType;
            }

            public string ClientKey
            {
                get;
                private set;
            }

            public ClientType ClientType
            {
                get;
                private set;
            }
        }

        #region State

        /// <summary>
        /// Each member names a step of the cycle. StartNextState maps every state to the action
        /// that leaves it, and Idle is both the starting and the final state.
        /// </summary>
        private enum State
        {
            Idle,
            Initializing,
            RunningBootstrap,
            WaitingForBootstrapSessionToEnd,
            RunningDataLoad,
            WaitingForDataLoadSessionToEnd
        };
        #endregion

        public MetricEventCommitter(MetricStoreProxy storeProxy, MetricConfiguration configuration)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            this.storeProxy = storeProxy;
            this.configuration = configuration;

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        ~MetricEventCommitter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only acts when the object is not disposed and the state is Idle. A call made while a
        /// cycle is running is logged and ignored, so no second subscription or instance is
        /// created.
        /// </summary>
        public void SpinUp()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            lock (locker)
            {
                LoggingManager.Info(LogCategory.Metrics, "Got lock - state: {0}, analytics: {1}", state, analytics);

                if (IsDisposed)
                {
                    LoggingManager.Info(LogCategory.Metrics, "Disposed. Not doing anything");
                }
                else if (state == State.Idle)
                {
                    // Subscribes before initialization starts, so the first QueueEmpty callback
                    // produced by the new instance is not missed.
                    ApiInstanceManager.QueueChanged += HandleQueueChanged;

                    analytics = Analytics.Instance(new AnalyticsInstantiationData("YOUR_METRICS_APP_KEY", "InternalAnalyticsMetrics", "1.0", ClientType.Middleware));

                    // From Idle this always goes to StartStateInitializing, which sets
                    // Initializing and calls analytics.Initialize.
                    StartNextState();
                }
                else
                {
                    LoggingManager.Info(LogCategory.Metrics, "Busy. Ignoring");
                }
            }

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        #region Dispose machinery

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The finalizer path only logs. Explicit disposal sets the flag and removes the analytics
        /// instance at once, unless a step is being processed, which then removes it when it ends.
        /// </summary>
        protected void Dispose(bool isDisposing)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "state: {0}", state);

            if (isDisposing)
            {
                lock (locker)
                {
                    isDisposed = true;

                    // Unsubscribes at once, even when cleanup is deferred, so no new callbacks
                    // arrive after disposal.
                    ApiInstanceManager.QueueChanged -= HandleQueueChanged;

                    // Other threads cannot enter this lock while ProcessNow holds it, so
                    // isProcessing is only true here when Dispose runs on the thread that is
                    // already inside a step. ProcessNow then sees IsDisposed afterwards and does
                    // the cleanup itself.
                    if (!isProcessing)
                    {
                        ProcessCleanup(true);
                    }
                }

                GC.SuppressFinalize(this);
            }

            LoggingManager.InfoExit(LogCategory.Metrics);
        }
        #endregion

        #region Event Processing

        /// <summary>
        /// Ignores every event except QueueEmpty, and ignores clients that MetricUtils.IsMetrics
        /// does not recognise, so other clients' queues never move this state machine forward.
        /// </summary>
        void HandleQueueChanged(ClientInfo client, WorkQueueEvent queueEvent, object metaData)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "state: {0}, client: {1}", state, client);

            if (queueEvent == WorkQueueEvent.QueueEmpty)
            {
                bool isMetricsCallback = MetricUtils.IsMetrics(client.Type, client.Key);

                if (isMetricsCallback)
                {
                    LoggingManager.Info(LogCategory.Metrics, "It is metrics! About to wait for lock...");

                    lock (locker)
                    {
                        LoggingManager.Info(LogCategory.Metrics, "Got lock - state: {0}, client: {1}", state, client);

                        if (IsDisposed)
                        {
                            ProcessCleanup(true);
                        }
                        else
                        {
                            // The count is read before enqueuing. A non-empty queue means an
                            // earlier callback still owns the processing, and this one will be
                            // picked up by the background worker that ProcessNow starts.
                            bool hasPendingCallbacks = pendingCallbacks.Count > 0;

                            pendingCallbacks.Enqueue(new QueueCallbackState(client.Key, client.Type));

                            if (hasPendingCallbacks)
                            {
                                LoggingManager.Info(LogCategory.Metrics, "Deferring queue processing - existing state when busy processing is: {0}", state);
                            }
                            else
                            {
                                LoggingManager.Info(LogCategory.Metrics, "About to process \"queue empty\" callback now - old state: {0}", state);

                                // The first callback runs synchronously on the calling thread
                                // while the lock is held.
                                ProcessNow();
                            }
                        }
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "state: {0}, client: {1}", state, client);
        }

        /// <summary>
        /// Reads the flag from the current analytics instance's client data. It is only read in the
        /// Initializing step, after SpinUp has created that instance.
        /// </summary>
        private bool IsOverTheAirConfigRequestNeeded
        {
            get
            {
                bool isNeeded = analytics.Data.ClientSpecificData.OverTheAirConfig.IsConfigRequestNeeded;

                LoggingManager.Info(LogCategory.Metrics, "request needed: {0}", isNeeded);

                return isNeeded;
            }
        }


        #endregion

        #region State Machine

        private bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }
        /// <summary>
        /// Makes exactly one transition per call and does nothing once disposed. For example, a
        /// cycle with a bootstrap goes Idle, Initializing, RunningBootstrap,
        /// WaitingForBootstrapSessionToEnd, RunningDataLoad, WaitingForDataLoadSessionToEnd, Idle,
        /// with one queue-empty callback driving each step after the first.
        /// </summary>
        private void StartNextState()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "initial state: {0}", state);

            lock (locker)
            {
                if (!IsDisposed)
                {
                    switch (state)
                    {
                        case State.Idle:
                            StartStateInitializing();
                            break;

                        case State.Initializing:
                            StartFirstSession();
                            break;

                        case State.RunningBootstrap:
                            StartStateWaitingForBootstrapSessionToEnd();
                            break;

                        case State.WaitingForBootstrapSessionToEnd:
                            StartStateRunningDataLoad();
                            break;

                        case State.RunningDataLoad:
                            StartStateWaitingForDataLoadSessionToEnd();
                            break;

                        case State.WaitingForDataLoadSessionToEnd:
                            StartStateSpinningDown();
                            break;
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "new state: {0}, isDisposed: {1}", state, isDisposed);
        }

        private void StartStateInitializing()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ChangeState(State.Initializing);

            analytics.Initialize();

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// Does not set a state of its own. It jumps straight to bootstrap or data load, so when no
        /// config request is needed the machine goes from Initializing directly to the data-load
        /// step.
        /// </summary>
        private void StartFirstSession()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            bool requestConfigViaOta = IsOverTheAirConfigRequestNeeded;

            if (requestConfigViaOta)
            {
                StartStateRunningBootstrap();
            }
            else
            {
                StartStateRunningDataLoad();
            }

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// The bootstrap session is started with the default SendSessionStart of true.
        /// </summary>
        private void StartStateRunningBootstrap()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ChangeState(State.RunningBootstrap);

            StartSession("AnalyticsMetricsBootstrap");

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        private void StartStateWaitingForBootstrapSessionToEnd()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ChangeState(State.WaitingForBootstrapSessionToEnd);

            // The configuration is saved from the analytics instance before its bootstrap session
            // is stopped.
            configuration.Save(analytics);

            analytics.Stop("AnalyticsMetricsBootstrap");

            LoggingManager.Info(LogCategory.Metrics, "Returned from Session Stop - state is: {0}, SessionId: {1}", state, analytics.IdentifierInfo.SessionIdentifier);

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// The state is set to RunningDataLoad only when there are events. With none, the cycle
        /// spins down straight to Idle from here, without starting or stopping a data-load session.
        /// </summary>
        private void StartStateRunningDataLoad()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            // Store runs before the files are read from disk, and the read reports the names of
            // the files it used.
            storeProxy.Store();

            IList<string> fileNamesUsedforLoading;
            var metricsStoreData = storeProxy.ReadFilesFromDisk(out fileNamesUsedforLoading);

            int eventCount = metricsStoreData.StoredEvents.Count;

            if (eventCount > 0)
            {
                ChangeState(State.RunningDataLoad);

                StartSession("InternalAnalyticsMetrics", false);

                SendEvents(metricsStoreData.StoredEvents);
            }
            else
            {
                StartStateSpinningDown();
            }

            // Purges the files that were read in both branches, after their events have been
            // handed to LogEvent, so the same files are not loaded again in a later cycle.
            AnalyticsMetricsStore.Purge(fileNamesUsedforLoading);

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// Stopping the session leads to a later queue-empty callback, which finishes the cycle
        /// through StartStateSpinningDown.
        /// </summary>
        private void StartStateWaitingForDataLoadSessionToEnd()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ChangeState(State.WaitingForDataLoadSessionToEnd);

            analytics.Stop("InternalAnalyticsMetrics");

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// Cleanup runs without wiping the queue, because ProcessNow still has to dequeue the head
        /// entry for the current step.
        /// </summary>
        private void StartStateSpinningDown()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ProcessCleanup();

            ChangeState(State.Idle);

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// The session is skipped when disposed, because ChangeState has already forced the state
        /// to Idle and no later step would stop it.
        /// </summary>
        private void StartSession(string sessionName, bool sessionStartInitiatesDataSending = true)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "sessionName: {0}, sessionStartInitiatesDataSending: {1}", sessionName, sessionStartInitiatesDataSending);

            if (!IsDisposed)
            {
                var startData = new AnalyticsStartData(sessionName)
                {
                    SendSessionStart = sessionStartInitiatesDataSending
                };

                analytics.Start(startData);
            }
            else
            {
                LoggingManager.Info(LogCategory.Metrics, "Not starting a new session when disposed: {0}", sessionName);
            }

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// Each stored event becomes one activity event whose category and name come from its
        /// metric. A failure in LogEvent for one event is logged, and the remaining events are
        /// still sent.
        /// </summary>
        private void SendEvents(IList<AnalyticsMetricsStoreEvent> events)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "state: {0}", state);

            if (IsDisposed)
            {
                LoggingManager.Info(LogCategory.Metrics, "Disposed - not sending anything");
            }
            else if ((events != null) && (events.Count > 0))
            {
                int bundleSize = events.Count;

                LoggingManager.Info(LogCategory.Metrics, "sendBundleSize: {0}", bundleSize);

                // Caps the bundle size at BundleConstants.MAXIMUM_BUNDLE_SIZE. For example, with 3
                // events and a maximum above 3 the value is 3, and with more events than the
                // maximum it is the maximum.
                analytics.MinimumBundleSize = bundleSize < BundleConstants.MAXIMUM_BUNDLE_SIZE ? bundleSize : BundleConstants.MAXIMUM_BUNDLE_SIZE;

                foreach (AnalyticsMetricsStoreEvent storeEvent in events)
                {
                    var eventData = new AnalyticsEventData(
                        Analytics.EventTypes.ActivityEvent,
                        MetricUtils.GetMetricCategory(storeEvent.Metric),
                        MetricUtils.GetMetricName(storeEvent.Metric));

                    if (storeEvent.CustomParameters.ContainsKey("aac.metrics..timestamp.utc"))
                    {
                        try
                        {
                            DateTime convertedTimestamp = Convert.ToDateTime(storeEvent.CustomParameters["aac.metrics..timestamp.utc"]);

                            // The parameter is removed only after the conversion succeeds. If
                            // Convert.ToDateTime throws, the raw value stays among the custom
                            // parameters and the event keeps its default timestamp.
                            storeEvent.CustomParameters.Remove("aac.metrics..timestamp.utc");

                            eventData.Timestamp = convertedTimestamp;
                        }
                        catch
                        {
                            // Nothing to do, just ignore it.
                        }
                    }

                    eventData.Parameters.AppendData(storeEvent.CustomParameters, CustomParameterType.Client);

                    try
                    {
                        analytics.LogEvent(eventData);
                    }
                    catch (Exception except)
                    {
                        LoggingManager.Exception(except);
                    }
                }
            }
            else
            {
                LoggingManager.Critical("No metric events to commit");
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "state: {0}", state);
        }

        /// <summary>
        /// A disposed object can only move to Idle; any other requested state is replaced by Idle.
        /// </summary>
        private void ChangeState(State requestedState)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "Old state: {0}, newState: {1}", state, requestedState);

            lock (locker)
            {
                if (IsDisposed && requestedState != State.Idle)
                {
                    LoggingManager.Info(LogCategory.Metrics, "Disposed. Overriding and changing from {0} to idle state", requestedState);

                    requestedState = State.Idle;
                }

                state = requestedState;
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "New state: {0}, pendingCallbacks: {1}", state, pendingCallbacks.Count);
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Removes the handler and the analytics instance. It is also called on paths where the
        /// handler is already removed or the instance is already null, so each part runs only when
        /// there is something to release. With wipeQueue set, all pending callbacks are dropped.
        /// </summary>
        private void ProcessCleanup(bool wipeQueue = false)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics);

            ApiInstanceManager.QueueChanged -= HandleQueueChanged;

            if (analytics != null)
            {
                ApiInstanceManager.Handle.RemoveInstance(analytics);

                analytics = null;
            }

            if (wipeQueue)
            {
                pendingCallbacks.Clear();
            }

            LoggingManager.InfoExit(LogCategory.Metrics);
        }

        /// <summary>
        /// The lock is held across the whole step and the follow-up decision, so callbacks from
        /// other threads wait until the head entry has been dequeued.
        /// </summary>
        private void ProcessNow()
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "state: {0}, pendingCallbacks: {1}", state, pendingCallbacks.Count);

            // Sadly can't use TryEnterReaderLock because lock context cannot last across call boundaries
            lock (locker)
            {
                // Kept only to name, in the disposal log, the state the step started from.
                var oldState = state;

                isProcessing = true;

                try
                {
                    switch (state)
                    {
                        case State.Idle:
                            LoggingManager.Warn("In Idle state. Not doing anything!");

                            break;

                        default:
                            StartNextState();

                            break;
                    }
                }
                finally
                {
                    isProcessing = false;

                    // Removes the entry for the step just run, even when that step throws.
                    pendingCallbacks.Dequeue();
                }

                // Disposal that happened during the step was deferred by Dispose, so the instance
                // is removed and the queue cleared here.
                if (IsDisposed)
                {
                    LoggingManager.Info(LogCategory.Metrics, "Disposed during processing of {0}. Now cleaning up...", oldState);

                    ProcessCleanup(true);
                }
                else
                {
                    bool hasQueueCallback = pendingCallbacks.Count > 0;

                    if (hasQueueCallback)
                    {
                        LoggingManager.Info(LogCategory.Metrics, "My state is: {0}, have {1} pending callbacks - running next task via async callback", state, pendingCallbacks.Count);

                        // Later entries run on a BackgroundWorker rather than recursively on this
                        // thread, and each run handles one entry and then schedules the next while
                        // entries remain.
                        var worker = new BackgroundWorker();

                        worker.DoWork += ProcessAsync;

                        worker.RunWorkerAsync();
                    }
                }
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "state: {0}, pendingCallbacks: {1}", state, pendingCallbacks.Count);
        }

        /// <summary>
        /// Runs on the worker thread. It checks disposal again, because Dispose may have run
        /// between scheduling the work and taking the lock.
        /// </summary>
        private void ProcessAsync(object sender, DoWorkEventArgs args)
        {
            LoggingManager.InfoEntry(LogCategory.Metrics, "state: {0}", state);

            // Sadly can't use TryEnterReaderLock because lock context cannot last across call boundaries
            lock (locker)
            {
                if (IsDisposed)
                {
                    LoggingManager.Info(LogCategory.Metrics, "Disposed whilst async op was queued. Now cleaning up...");
                    ProcessCleanup(true);
                }
                else
                {
                    ProcessNow();
                }
            }

            LoggingManager.InfoExit(LogCategory.Metrics, "state: {0}, pendingCallbacks: {1}", state, pendingCallbacks.Count);
        }
        #endregion
    }
}
