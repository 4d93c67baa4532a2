namespace Nokia.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Nokia.Analytics.Internal.Enums;

    /// <summary>
    /// Bundles everything a pending asynchronous registration needs, so that the outcome can be
    /// delivered to the proxy once the registration task finishes.
    /// </summary>
    internal class AsyncHandleRegistrationInfo
    {
        /// <summary>
        /// Gets or sets memorized instantiation data object
        /// </summary>
        public AnalyticsInstantiationData InstantiationData { get; set; }

        /// <summary>
        /// Gets or sets memorized initialzation data.
        /// </summary>
        public AnalyticsInitializationData InitializationData { get; set; }

        /// <summary>
        /// Gets or sets the proxy notified about the registration outcome
        /// </summary>
        public AnalyticsHandleAsyncProxy AsyncProxy { get; set; }

        /// <summary>
        /// Gets or sets the task performing the registration
        /// </summary>
        public Internal.Platform.PlatformTask RegistrationTask { get; set; }
    }

    /// <summary>
    /// Defines the argumetns provided together with the Instance Construction events of <see cref="AnalyticsHandleAsyncProxy"/> objects.
    /// </summary>
    public class AnalyticsHandleAsyncInstanceArgs : System.EventArgs
    {
        private readonly AnalyticsHandle handle;
        private readonly Result result;

        /// <summary>
        /// A handle is expected only when the result is Ready; for any other result, callers see
        /// IsHandleAvailable as false.
        /// </summary>
        internal AnalyticsHandleAsyncInstanceArgs(AnalyticsHandle handle, Result result)
        {
            this.handle = handle;
            this.result = result;
        }

        /// <summary>
        /// The Analytics Handle, when successfully constructed, otherwise null.
        /// </summary>
        public AnalyticsHandle Handle
        {
            get
            {
                return this.handle;
            }
        }

        /// <summary>
        /// Indication whether the Hnalde is Available or not.
        /// </summary>
        public bool IsHandleAvailable
        {
            get
            {
                // Availability is derived from the handle alone, so a Ready result with a null
                // handle still reports the handle as unavailable.
                return this.Handle != null;
            }
        }

        /// <summary>
        /// Describes the outcome of the instantiation prcoess.
        /// </summary>
        public Result ConstructionResult
        {
            get
            {
                return this.result;
            }
        }
        /// <summary>
        /// Specifies if the Analytics instntiation wa successful, or not, including providing indication of the error cause.
        /// </summary>
        public enum Result
        {
            /// <summary>
            /// Indicates that the Analytics instance is available and functional.
            /// </summary>
            Ready = 0,

            /// <summary>
            /// Indicates that one or more parameters, provided by the client, during registration, were invalid.
            /// </summary>
            ClientArgumentsInvalid = -1,

            /// <summary>
            /// Indicates the construction of the Analytics instance failed.
            /// </summary>
            ConstructionException = -2,
        }
    }

    /// <summary>
    /// Defines the set of possible user interactions and process instantiation hndling by using the asynchronous queue notification mechanism.
    /// </summary>
    public class AnalyticsHandleAsyncProxy
    {
        /// <summary>
        /// Invoked from OnConstructionComplete with the construction arguments; accessors change it
        /// only through compare-exchange.
        /// </summary>
        private AsyncProxyNoficationHandler asyncInstanceConstructionCompleteEvent;
        /// <summary>
        /// Guards startData, queueEvents and the switch from queuing to direct logging against
        /// calls from different threads.
        /// </summary>
        private object proxyLock;
        /// <summary>
        /// Holds the most recent Start request made before a handle exists, so it can be replayed.
        /// A later Start replaces it, and Stop or Clear drops it.
        /// </summary>
        private AnalyticsStartData startData;
        /// <summary>
        /// Events logged before the handle is available wait here in arrival order and are sent
        /// once the handle arrives.
        /// </summary>
        private List<AnalyticsEventData> queueEvents;
        private AnalyticsHandle internalHandle;

        /// <summary>
        /// Instantiates a new object of type <see cref="AnalyticsHandleAsyncProxy"/>
        /// </summary>
        public AnalyticsHandleAsyncProxy()
        {
            // A proxy begins with no handle, so every call queues until HandleConstructed delivers
            // one.
            this.internalHandle = null;
            this.startData = null;
            this.queueEvents = new List<AnalyticsEventData>();
            this.proxyLock = new object();
        }

        /// <summary>
        /// Notification mechanism to provide results regarding the instantiation of the Analytics.
        /// </summary>
        public event AsyncProxyNoficationHandler HandleConstructionNotification
        {
            add
            {
                AsyncProxyNoficationHandler original;
                AsyncProxyNoficationHandler current;

                original = this.asyncInstanceConstructionCompleteEvent;
                // Lock-free subscription: the combined delegate is published only if no other
                // thread changed the field in the meantime, otherwise the loop retries with the
                // newer value. This keeps concurrent add calls from losing subscribers.
                do
                {
                    current = original;
                    AsyncProxyNoficationHandler updated = (AsyncProxyNoficationHandler)Delegate.Combine(current, value);
                    original = Interlocked.CompareExchange(ref this.asyncInstanceConstructionCompleteEvent, updated, current);
                } while (original != current);
            }

            remove
            {
                AsyncProxyNoficationHandler original;
                AsyncProxyNoficationHandler current;

                original = this.asyncInstanceConstructionCompleteEvent;
                // Same compare-exchange retry as add, so a concurrent add or remove is never
                // overwritten.
                do
                {
                    current = original;
                    AsyncProxyNoficationHandler updated = (AsyncProxyNoficationHandler)Delegate.Remove(current, value);
                    original = Interlocked.CompareExchange(ref this.asyncInstanceConstructionCompleteEvent, updated, current);
                } while (original != current);
            }
        }

        internal string Client { get; set; }

        /// <summary>
        /// Specifies the already asynchronously registered Analytics Handle, in case the registration was successful
        /// </summary>
        public AnalyticsHandle Handle
        {
            get
            {
                return this.internalHandle;
            }
        }

        /// <summary>
        /// Method called as soon as the internal Analytics Fabric has finished constructing the Analytics handle asynchronously.
        /// </summary>
        public virtual void HandleConstructed(object sender, AnalyticsHandleAsyncInstanceArgs e)
        {
            // The handle is adopted and the queue flushed only on Ready with a non-null handle. On
            // any other outcome, queued events stay queued, but subscribers are still notified.
            if (e.ConstructionResult == AnalyticsHandleAsyncInstanceArgs.Result.Ready)
            {
                if (e.Handle != null)
                {
                    // The handle is assigned before flushing, because FlushQueuedEvents and the
                    // Start it replays both log through Handle.
                    this.internalHandle = e.Handle;
                    this.FlushQueuedEvents();
                }
            }

            // Runs after the flush, so subscribers see the queued events already handed to the
            // handle.
            this.OnConstructionComplete(e);
        }

        /// <summary>
        /// Indicates that a either a new screen or view, or a new user workflow has been started inside the application.
        /// This interface may be used for starting newer versions of the specified <paramref name="screenName"/>.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen being started, or workflow to be started meant for analytics collection.</param>
        /// <param name="customParameters">Defines additional data needed to consider this particlar event for analytics collection at the backend.</param>
        /// <exception cref="ArgumentNullException">Argument exception thrown in case the provided data is not valid, or empty.</exception>
        public void Start(string screenName, AnalyticsCustomParameters customParameters = null)
        {
            if (String.IsNullOrEmpty(screenName))
            {
                throw new ArgumentNullException("screenName");
            }

            // Replaces any earlier pending start, so at most one start is remembered while no
            // handle exists.
            lock (this.proxyLock)
            {
                this.startData = new AnalyticsStartData(screenName, customParameters);

                // With a handle, the start is forwarded immediately and the pending copy cleared,
                // so a later flush cannot replay it.
                if (this.Handle != null)
                {
                    this.Handle.Session.Start(this.startData.ScreenName, this.startData.Parameters);
                    this.startData = null;
                }
            }
        }

        /// <summary>
        /// Indicates that the specified screen (view) has been stopped, and analytics collection ended.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen which has been stopped.</param>
        /// <exception cref="ArgumentNullException">Argument exception thrown in case the provided data is not valid, or empty.</exception>
        public void Stop(string screenName)
        {
            // An empty name throws even when there is no handle and nothing to stop.
            if (String.IsNullOrEmpty(screenName))
            {
                throw new ArgumentNullException("screenName");
            }
            lock (this.proxyLock)
            {
                if (this.Handle != null)
                {
                    this.Handle.Session.Stop(screenName);
                }

                // Stopping discards the pending start and every queued event, including events for
                // other screens, whether or not a handle exists.
                this.startData = null;
                this.queueEvents.Clear();
            }
        }

        /// <summary>
        /// Logs the data upon any kind of user interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogUserActivity(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.ActivityEvent, screenName, eventIdentifier, customParameters);
        }

        /// <summary>
        /// Logs the data upon any kind of user interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogUserActivity(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.ActivityEvent, screenName, eventIdentifier, eventTimestamp, customParameters);
        }

        /// <summary>
        /// Logs the data upon any domain related selective interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogDomainActivity(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.DomainActivityEvent, screenName, eventIdentifier, customParameters);
        }

        /// <summary>
        /// Logs the data upon any domain related selective interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogDomainActivity(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.DomainActivityEvent, screenName, eventIdentifier, eventTimestamp, customParameters);
        }

        /// <summary>
        /// Logs the data uppon any kind of errors.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogError(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.ErrorEvent, screenName, eventIdentifier, customParameters);
        }

        /// <summary>
        /// Logs the data uppon any kind of errors.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogError(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.ErrorEvent, screenName, eventIdentifier, eventTimestamp, customParameters);
        }

        /// <summary>
        /// Logs the data upon receiving any primary analytics collection.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogPrimaryData(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters = null)
        {
            this.LogEvent(InternalEventType.PrimaryDataEvent, screenName, eventIdentifier, customParameters);
        }

        /// <summary>
        /// Returns the proxy to its initial state: later calls queue again until another handle is
        /// delivered.
        /// </summary>
        internal void Clear()
        {
            lock (this.proxyLock)
            {
                this.startData = null;
                this.queueEvents.Clear();
                this.internalHandle = null;
            }
        }

        private void OnConstructionComplete(AnalyticsHandleAsyncInstanceArgs e)
        {
            // The field is read twice, so a handler removed on another thread between the check
            // and the call can still be invoked, or the call can see null.
            if (this.asyncInstanceConstructionCompleteEvent != null)
            {
                this.asyncInstanceConstructionCompleteEvent(e);
            }
        }

        private void LogEvent(InternalEventType eventType, string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters = null)
        {
            // The timestamp is taken now, at the call, so an event that is queued keeps its
            // original time after being flushed later.
            this.LogEvent(eventType, screenName, eventIdentifier, DateTime.Now, customParameters);
        }

        /// <summary>
        /// Validation throws before anything is queued, so invalid input never reaches the queue.
        /// </summary>
        private void LogEvent(InternalEventType eventType, string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            if (string.IsNullOrEmpty(screenName))
            {
                throw new ArgumentNullException("screenName");
            }

            if (string.IsNullOrEmpty(eventIdentifier))
            {
                throw new ArgumentNullException("eventIdentifier");
            }

            AnalyticsEventData eventData = new AnalyticsEventData(eventType, screenName, eventIdentifier, eventTimestamp);

            if (customParameters != null)
            {
                // Parameters are copied into the event at call time, so later changes to the
                // caller's collection do not affect the event.
                eventData.Parameters.AddRange(customParameters);
            }

            // Handle is checked outside the lock, so an event arriving while a flush runs may
            // either join the queue or go straight to the handle. It is checked again under the
            // lock, as a flush that has finished meanwhile would leave a queued event unsent.
            if (this.Handle == null)
            {
                lock (this.proxyLock)
                {
                    if (this.Handle == null)
                    {
                        this.queueEvents.Add(eventData);
                    }
                    else
                    {
                        this.Handle.DoLogEvent(eventData);
                    }
                }
            }
            else
            {
                this.Handle.DoLogEvent(eventData);
            }
        }

        /// <summary>
        /// Must run only after internalHandle is set. The lock is re-entrant, so the nested Start
        /// call takes proxyLock again on the same thread without deadlock.
        /// </summary>
        private void FlushQueuedEvents()
        {
            lock (this.proxyLock)
            {
                if (this.startData != null)
                {
                    // The pending start is replayed before any queued event, so the session opens
                    // before its events are logged; Start also clears startData.
                    this.Start(this.startData.ScreenName, this.startData.Parameters);
                }

                foreach (AnalyticsEventData eventData in this.queueEvents)
                {
                    this.Handle.DoLogEvent(eventData);
                }

                // Cleared after all events are sent; if DoLogEvent throws, the queue is left
                // intact.
                this.queueEvents.Clear();
            }
        }
    }
}
