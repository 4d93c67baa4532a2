using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Metrics;
using Nokia.Analytics.Internal.Storage;
using Nokia.Analytics.Internal.Requests;
using Nokia.Analytics.Internal.Utilities;


namespace Nokia.Analytics.Internal.Communication
{
    /// <summary>
    /// This class attempts to upload a batch of queued events.
    /// After doing this, it manages a collection of NetworkRequestUploader objects to upload the individual events.
    /// Eventually, the individual uploaders will all complete, and this class will then complete, too.
    /// </summary>
    internal class NetworkRequestUploadCoordinator : NetworkRequest
    {
        /// <summary>
        /// Batches cached events or counters into JSON uploads and completes once every child
        /// uploader has finished.
        /// </summary>
        private readonly Uri uploadUrl;
        private bool countersWereBeingSent;
        private bool atLeastOneError;
        private readonly object locker = new object();
        private List<NetworkRequestUploader> activeRequests = new List<NetworkRequestUploader>();
        private AnalyticsSendStatusArgs sendingResultInfo = new AnalyticsSendStatusArgs();

        public NetworkRequestUploadCoordinator(AnalyticsHandle analytics)
            : base(analytics)
        {
            // The upload URL is read once at construction, so a later configuration change does
            // not affect this run.
            this.uploadUrl = analytics.Data.ClientSpecificData.OverTheAirConfig.BackendUri;
        }

        #region Public Methods

        public override void Begin()
        {
            ReportEvent(Event.Starting, null);

            ClientData clientData = ClientData;

            lock (clientData.Lock)
            {
                string clientKey = ClientInfo.Key;
                // Cache file names are derived from the SHA-1 hash of the client key with
                // non-alphanumeric characters stripped.
                var cacheFiles = AnalyticsDataCacheStore.GetCacheFiles(Regex.Replace(CryptographicUtility.GetSha1Hash(clientKey), "[^0-9a-zA-Z]+", string.Empty));

                // Cached events take precedence over counters. Counters are sent on their own only
                // when the cache is empty.
                if (cacheFiles.Count > 0)
                    AttemptToQueueEvents(clientData, cacheFiles);
                else
                {
                    if (clientData.Counters.IsAppropriateToSend)
                        AttemptToQueueCounters(clientData);
                    else
                        ReportEvent(Event.Completed, null);
                }
            }
        }

        /// <summary>
        /// Children are cancelled from a snapshot after the list is cleared, so any completions
        /// they trigger find nothing left to remove.
        /// </summary>
        public override void Cancel()
        {
            List<NetworkRequestUploader> uploaders;

            lock (this.locker)
            {
                uploaders = new List<NetworkRequestUploader>(this.activeRequests);
                this.activeRequests.Clear();

                foreach (NetworkRequestUploader item in uploaders)
                    item.Cancel();
            }

            ClientData clientData = this.Analytics.Data.ClientSpecificData;

            lock (clientData.Lock)
            {
                clientData.Counters.IsSendInProgress = false;
                clientData.UploadPolicies.IsSendInProgress = false;
            }
        }

        #endregion Public Methods

        #region Child Handling

        /// <remarks>
        /// This method can be called from background network threads.  Careful synchronization
        /// will need to be added if any additional logic is added here which accesses member data.
        /// </remarks>
        internal void HandleChildComplete(NetworkRequestUploader uploader, NetworkResult result)
        {
            // Completion is detected under the lock, but the final handling runs outside it.
            bool allDone = false;

            lock (this.locker)
            {
                // Removing an uploader that Cancel already cleared is harmless; the list then
                // stays empty.
                bool wasActive = this.activeRequests.Remove(uploader);
                ProcessSingleChild(result);

                int countOfActiveRequests = this.activeRequests.Count;
                allDone = wasActive && countOfActiveRequests == 0;
            }

            if (allDone)
                HandleAllUploadsComplete();
        }

        #endregion Child Handling


        #region Properties

        public Uri UploadUrl
        {
            get { return this.uploadUrl; }
        }

        #endregion Properties


        #region Helper Methods

        /// <summary>
        /// Currently returns without adding anything.
        /// </summary>
        private void AddMetricsToUploadRequest(List<JSONAnalytics> jsonObjects)
        {
            return;
        }

        private void AttemptToQueueCounters(ClientData clientData)
        {
            ClientDataEventContainer container = clientData.EventContainer;

            var json = new JSONAnalytics();
            json.Envelope.Header = new JSONAnalyticsHeader(container.Json.Envelope.Header);
            json.Envelope.CommonFields = new JSONAnalyticsCommonFields(container.Json.Envelope.CommonFields);
            json.Envelope.Counters = new List<JSONAnalyticsCounter>(clientData.Counters.ToList());
            json.Envelope.CustomParameters = new Dictionary<string, object>(container.Json.Envelope.CustomParameters);

            List<JSONAnalytics> objectsForUpload = new List<JSONAnalytics>();
            objectsForUpload.Add(json);

            AddMetricsToUploadRequest(objectsForUpload);

            QueueUploads(clientData, objectsForUpload);
        }

        private void AttemptToQueueEvents(ClientData clientData, IEnumerable<string> fileNames)
        {
            var jsonObjects = JSONAnalyticsUploadOptimizer.PrepareJsonObjects(fileNames, clientData.Counters);
            AddMetricsToUploadRequest(jsonObjects);

            QueueUploads(clientData, jsonObjects);
        }

        /// <summary>
        /// Processes a single child of the upload coordinator.
        /// </summary>
        /// <param name="networkResult">The child's result.</param>
        /// <remarks>
        /// This method is only called from HandleChildComplete, which has lock guards.
        /// Thus, no explicit lock guards are required here.
        /// </remarks>
        private void ProcessSingleChild(NetworkResult networkResult)
        {
            // Exceptions are swallowed so that one bad result cannot stop the coordinator from
            // counting completions.
            try
            {
                this.sendingResultInfo.UpdateSendingStatuses(networkResult);

                networkResult.PurgeIfNeeded();

                bool wasSuccessful = networkResult.WasSuccessful;

                if (!wasSuccessful)
                {
                    bool wasErrorAndNotBadRequest = networkResult.WasErrorAndNotBadRequest;

                    // Only non-bad-request errors can invalidate the configuration, and only after
                    // 24 hours.
                    if (wasErrorAndNotBadRequest)
                    {
                        ClientData currentData = ClientData;

                        lock (currentData.Lock)
                        {
                            // This is a minor violation of our spec, which doesn't have an equivalent for upload errors.
                            // It's needed to prevent runaway network consumption when all the network calls can't reach their destinations.
                            currentData.OverTheAirConfig.InvalidateConfigIf24HoursHaveElapsed();
                        }
                    }

                    MetricEvent networkMetric = networkResult.MetricOrNull;

                    if (this.Analytics != null)
                        this.Analytics.MetricsProxy.Log(networkMetric);

                    // Any single failure marks the whole batch as having an error for
                    // HandleUploadComplete.
                    this.atLeastOneError = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies final logic once all the uploads have finished.
        /// </summary>
        private void HandleAllUploadsComplete()
        {
            // Counter flags are reset under the data lock before completion is reported.
            ClientData data = ClientData;

            lock (data.Lock)
            {
                data.HandleUploadComplete(this.atLeastOneError);
                data.Counters.IsSendInProgress = false;
            }

            // NOTE: we do NOT want this code to run while we're holding the data.Lock.  Doing so can cause deadlocks.
            ReportSendingComplete();
            ReportEvent(Event.Completed, null);
        }

        /// <summary>
        /// Figures out whether any of the specified jsonObjects have counters, s.t. we should reset the counters/etc
        /// after the upload process is complete.
        /// </summary>
        private bool ContainsCounters(IEnumerable<JSONAnalytics> jsonObjects)
        {
            bool result = false;

            foreach (JSONAnalytics json in jsonObjects)
            {
                if (json.Envelope.Counters.Count > 0)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        private void QueueUploads(ClientData clientData, IEnumerable<JSONAnalytics> jsonObjects)
        {
            bool atLeastOneJsonObjectHasData = false;

            lock (this.locker)
            {
                // Whether counters are in flight is taken across all objects, so counters can be
                // reset after upload.
                this.countersWereBeingSent = ContainsCounters(jsonObjects);

                foreach (JSONAnalytics json in jsonObjects)
                {
                    bool containsCounters = json.Envelope.Counters.Count > 0;
                    bool containsEvents = json.Envelope.Events.Count > 0;

                    // Empty objects get no uploader. If all are empty, the coordinator completes
                    // without any network request.
                    if (containsCounters || containsEvents)
                    {
                        // Note: we intentionally don't even bother creating an uploader for json objects with nothing to upload.
                        //       (we have to make sure to check for this because we have an early-exit check in NetworkRequestUploader)
                        NetworkRequestUploader newUploader = new NetworkRequestUploader(this, json);
                        this.activeRequests.Add(newUploader);

                        atLeastOneJsonObjectHasData = true;
                    }
                }
            }


            if (atLeastOneJsonObjectHasData)
            {
                clientData.Counters.IsSendInProgress = countersWereBeingSent;
                clientData.UploadPolicies.RecordUploadInitiation();


                lock (this.locker)
                {
                    // Begins children from a copy, so a child that completes synchronously and
                    // removes itself does not change the list being iterated.
                    var activeUploadersCopy = new List<NetworkRequestUploader>(this.activeRequests);

                    // Move forward with the actual child uploads
                    // Note that the entire upload coordinator class can finish before ALL of the below instances
                    // actually complete, so we deliberately avoid locking the list inside of the loop.
                    foreach (NetworkRequestUploader network in activeUploadersCopy)
                        network.Begin();
                }
            }
            else
            {
                // We actually have no work to do, so we report completion instead of attempting to send nothing.
                // This shouldn't really happen since we avoid starting new NetworkRequestUploader's earlier,
                // but it's basically the same flow at this point.
                ReportEvent(Event.Completed, null);
            }
        }

        private void ReportSendingComplete()
        {
            if (this.Analytics != null)
                this.Analytics.QueueReportSendingComplete(sendingResultInfo);
        }


        #endregion Helper methods
    }
}
