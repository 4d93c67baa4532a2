/*
 * Base class for one network operation driven by NetworkCoordinator. Subclasses implement Run and
 * report progress through ReportEvent, which raises EventHandler with the request itself, the
 * event kind and an optional exception. The constructor stores the result of cloning the client
 * info, and subclasses reach it through ClientInfo.
 */
using System;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Communication
{
    internal abstract class NetworkRequest
    {
        #region Inner Classes and Enumerations

        /// <summary>
        /// Starting is informational; Aborted and Completed are terminal and set completed.
        /// </summary>
        public enum Event
        {
            Starting,
            Aborted,
            Completed
        }

        public delegate void NetworkEventHandler(NetworkRequest request, Event eventType, Exception exceptionInfo);

        #endregion

        public abstract void Run();

        public event NetworkRequest.NetworkEventHandler EventHandler;

        private readonly object locker = new object();

        protected readonly Analytics analytics;

        private readonly ClientInfo clientInfo;

        /// <summary>
        /// Set by ReportEvent: true after Aborted or Completed, and false again after Starting.
        /// </summary>
        private bool completed;

        protected NetworkRequest(Analytics analytics)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());

            this.analytics = analytics;
            clientInfo = analytics.Data.ClientSpecificData.Info.Clone();

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());
        }

        protected ClientInfo ClientInfo
        {
            get { return clientInfo; }
        }

        protected void ReportEvent(Event eventType, Exception exceptionInfo = null)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations,
                                     "this: 0x{0:x8}, eventType: {1}, exception: {2}, handler: {3}", GetHashCode(),
                                     eventType, exceptionInfo, this.EventHandler != null);
            NetworkEventHandler eventHandler;

            // The handler runs while this lock is held, so reports from different threads on the
            // same request reach the listener one at a time.
            lock (locker)
            {
                // Read into a local under the lock, so the null check and the call use the same
                // delegate.
                eventHandler = this.EventHandler;
                LoggingManager.Info(LogCategory.WebOperations,
                                    "this: 0x{0:x8}, eventType: {1}, exception: {2}, handler: {3}", GetHashCode(),
                                    eventType, exceptionInfo, eventHandler != null);

                this.completed = (eventType == Event.Aborted) || (eventType == Event.Completed);

                if (eventHandler != null)
                {
                    eventHandler(this, eventType, exceptionInfo);
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations,
                                    "this: 0x{0:x8}, eventType: {1}, exception: {2}, handler: {3}", GetHashCode(),
                                    eventType, exceptionInfo, this.EventHandler != null);
        }
    }
}
