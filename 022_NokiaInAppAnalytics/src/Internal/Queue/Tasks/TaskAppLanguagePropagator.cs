/*
 * Runs as a synchronous queued task that passes the language string captured at construction to
 * Analytics.HandleLanguageChanged when the queue runs it.
 */
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Data.Global;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskAppLanguagePropagator : TaskAnalyticsSynchronous {
        private readonly string language;
        public TaskAppLanguagePropagator(Analytics analytics, string language)
            : base(analytics, TaskType.AppLanguagePropagator) {
            this.language = language;
        }

        protected override void PerformTask() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());
            // The language is passed on as given. Any checking of null or empty values is left to
            // HandleLanguageChanged.
            Analytics.HandleLanguageChanged(language);
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }
    }
}
