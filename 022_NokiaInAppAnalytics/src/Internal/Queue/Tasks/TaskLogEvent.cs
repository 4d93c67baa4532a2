/*
 * Runs as a synchronous queued task that logs one analytics event by calling
 * Analytics.LogEventSync with the event data captured at construction.
 */
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskLogEvent : TaskAnalyticsSynchronous {
        private readonly AnalyticsEventData eventData;
        public TaskLogEvent(Analytics analytics, AnalyticsEventData eventData)
            : base(analytics, TaskType.LogEvent) {
            this.eventData = eventData;
        }

        protected override void PerformTask() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            Analytics.LogEventSync(this.eventData);
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }
    }
}
