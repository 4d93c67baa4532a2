/*
 * Initializes an analytics client under its data lock. It registers the client with the shared
 * handle, purges expired cache entries, applies identifiers and language to the event envelope,
 * seeds common properties and runs incomplete-session detection. The purge metric is logged only
 * after the lock is released.
 */
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data.Client;
using static Nokia.Analytics.Internal.Data.DataManager;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Metrics;

using Nokia.Analytics.Internal.Utilities;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
    internal class TaskInitialize : TaskAnalyticsSynchronous
    {
		public TaskInitialize(AnalyticsHandle analytics) : base(analytics, TaskType.Initialize)
		{
		}

        protected override void PerformTask()
        {
			MetricEvent initMetric = null;

			ClientData clientData = Analytics.Data.ClientSpecificData;

			lock (clientData.Lock)
			{
                ClientDataEventContainer ec = clientData.EventContainer;

                HandleManager.Handle.SubscribeToTelephonyChanges();
                HandleManager.Handle.HandleClientInitialized(Analytics);


				// The number of purged entries becomes the initialization metric.
				int purgeCount = clientData.DataCache.PurgeExpired();
				initMetric = MetricUtils.PrepareCachePurgeMetric(purgeCount);

				ec.ApplyIdentifiers();
				ec.Json.Envelope.CommonFields.ApplicationLanguage = ProcessGlobalData.Persistent.ApplicationLanguage;

				ec.Json.SeedCommonProperties();

				// The task's Timestamp is passed on and becomes the time of any incomplete-session
				// event written.
				IncompleteSessionDetection.DetectMisuses(Analytics, Timestamp);
            }

			Analytics.MetricsProxy.Log(initMetric);
        }
    }
}
