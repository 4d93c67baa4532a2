/*
 * Runs as a synchronous queued task that passes the consent status captured at construction to
 * Analytics.HandleLoggingStateChanged when the queue runs it.
 */
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskConsentChanged : TaskAnalyticsSynchronous {
        private readonly AnalyticsConsentStatus consentStatus;
        public TaskConsentChanged(Analytics analytics, AnalyticsConsentStatus consentStatus)
            : base(analytics, TaskType.ConsentPropagator) {
            this.consentStatus = consentStatus;
        }

        protected override void PerformTask() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}, consentStatus: {1}", ToString(), consentStatus);
            var analytics = Analytics;
            // Reacting to the new consent status, such as starting or stopping logging, is left to
            // Analytics.
            analytics.HandleLoggingStateChanged(consentStatus);
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}, consentStatus: {1}", ToString(), consentStatus);
        }
    }
}
