using Nokia.InAppAnalytics.Internal.API;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Queue.Framework;
using Nokia.InAppAnalytics.Internal.Utilities;
using System;
using System.Collections.Generic;

namespace Nokia.InAppAnalytics.Internal.Queue.Tasks
{
    /// <summary>
    /// This task performs all the necessary initializations and as well as sending a metric
    /// if needed.
    /// </summary>
    internal class TaskInitialize : TaskAnalyticsSynchronous
    {
        /// <summary>
        /// Creates a new TaskInitialize object.
        /// </summary>
        /// <param name="analytics">Analytics object that owns this task</param>
        public TaskInitialize(Analytics analytics)
            : base(analytics, TaskType.Initialize)
        {
        }

        #region Protected Methods

        /// <summary>
        /// Perform all the checks needed to initialize and send data and metrics accordingly
        /// </summary>
        protected override void PerformTask()
        {
            LoggingManager.InfoEntry(LogCategory.Tasks, "{0}", ToString());

            MetricEvent metricToCapture = null;

            // Everything below runs under the client data lock, but the metric is logged after the
            // lock is released.
            ClientData clientData = Analytics.Data.ClientSpecificData;

            lock (clientData.Lock)
            {
                // Events
                ClientDataEventContainer eventContainer = clientData.EventContainer;

                ApiInstanceManager.Handle.HandleClientInitialized(clientData);

                // Purge any expired cache items
                int cacheItemsPurged = clientData.DataCache.PurgeExpired();
                // The number of purged cache items is turned into a metric here and logged once
                // the lock has been released.
                metricToCapture = MetricUtils.PrepareCachePurgeMetric(cacheItemsPurged);

                // Initialize identifiers
                eventContainer.ApplyIdentifiers();
                // Identifiers and the application language must be set before the common
                // properties are seeded from them.
                eventContainer.Json.Envelope.CommonFields.ApplicationLanguage = DataManager.ProcessGlobalData.Persistent.ApplicationLanguage;
                eventContainer.Json.SeedCommonProperties();

                // A fresh initialization allows the over-the-air configuration to be requested
                // again.
                clientData.OverTheAirConfig.HasOTAConfigBeenRequestedInThisSession = false;

                // Check for incomplete sessions
                IncompleteSessionDetection.DetectMisuses(Analytics);

                LoggingManager.Info(LogCategory.Tasks, "Environment - deviceModel: '{0}', RID: '{1}'", eventContainer.Json.Envelope.CommonFields.DeviceType, eventContainer.Json.Envelope.CommonFields.RID);
            }

            Analytics.MetricsProxy.Log(metricToCapture);

            LoggingManager.InfoExit(LogCategory.Tasks, "{0}", ToString());
        }

        #endregion
    }
}
