/*
 * Runs as a synchronous queued task that, for Middleware clients only, adds the parent
 * application's fixed properties to the envelope of events waiting to be sent. The work is done
 * under the client data lock, so the envelope cannot change while it is being augmented. For any
 * other client type, the task only writes its entry and exit log lines.
 */
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Data.Global;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Queue.Framework;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks {
    internal class TaskAppInfoPropagator : TaskAnalyticsSynchronous {
        private readonly ClientInfo parentAppInfo;
        public TaskAppInfoPropagator(Analytics analytics, ClientInfo appInfo)
            : base(analytics, TaskType.AppInfoPropagator) {
            this.parentAppInfo = appInfo;
        }

        protected override void PerformTask() {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}, parentApp: {1}", ToString(), parentAppInfo);
            ClientData clientData = Analytics.Data.ClientSpecificData;
            lock(clientData.Lock) {
                ClientType type = clientData.Info.ClientType;
                // Only Middleware clients receive the parent app's properties. Other clients keep
                // their envelope unchanged.
                if(type == ClientType.Middleware) {
                    JSONAnalyticsEnvelope data = clientData.EventContainer.Json.Envelope;

                    GlobalDataApplicationInfo.AugmentWithAppFixedProperties(data, parentAppInfo);
                }
            }
            LoggingManager.InfoExit(LogCategory.Tasks, "{0}, parentApp: {1}", ToString(), parentAppInfo);
        }
    }
}
