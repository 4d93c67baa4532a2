/*
 * Uploads a client's cached analytics data and counters to the backend by fanning the work out to
 * one NetworkRequestUploader per JSON payload and gathering their results. Run picks the payloads
 * under the client data lock: cached event files when any exist (counters ride along inside them),
 * otherwise a counters-only payload when the counters say it is appropriate, otherwise it reports
 * completion at once. QueueUploads registers every non-empty payload in activeRequests before
 * starting any of them. Each uploader reports back through HandleChildComplete. When the last one
 * is removed, the coordinator clears the client's send states, passes the accumulated send status
 * to analytics and reports Completed.
 */
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;
using Nokia.InAppAnalytics.Internal.Storage;
using System;
using System.Collections.Generic;

namespace Nokia.InAppAnalytics.Internal.Communication
{
    internal class NetworkRequestUploadCoordinator : NetworkRequest
    {
        /// <summary>
        /// Captured once from the over-the-air config at construction; a later change to the
        /// config's backend URI does not reach this instance.
        /// </summary>
        private readonly Uri uploadUrl;

        /// <summary>
        /// Set by QueueUploads from all payloads, including ones later skipped as empty. It is
        /// copied into clientData.Counters.IsSendInProgress when uploads start.
        /// </summary>
        bool countersWereBeingSent;
        /// <summary>
        /// Sticky across children: a single failed upload makes it true. It is passed to
        /// ClientData.HandleUploadComplete once all children finish.
        /// </summary>
        bool atLeastOneError;
        /// <summary>
        /// Guards activeRequests and the per-child result state written in ProcessSingleChild. It
        /// is separate from clientData.Lock.
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// Holds the uploaders that were started and have not yet reported back. Reaching zero
        /// after a removal is what signals that the whole upload has finished.
        /// </summary>
        private List<NetworkRequestUploader> activeRequests = new List<NetworkRequestUploader>();

        /// <summary>
        /// Accumulates the statuses of every child and is handed to analytics as a whole in
        /// ReportSendingComplete.
        /// </summary>
        private AnalyticsSendStatusArgs sendingResultInfo = new AnalyticsSendStatusArgs();

        #region Construction
        public NetworkRequestUploadCoordinator(Analytics analytics) : base(analytics)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", GetHashCode(), ClientInfo);

            uploadUrl = analytics.Data.ClientSpecificData.OverTheAirConfig.BackendUri;

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, {1}, url: {2}", GetHashCode(), ClientInfo, uploadUrl);
        }
        #endregion

        #region Task Overrides

        public override void Run()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", GetHashCode(), ClientInfo);

            ReportEvent(Event.Starting, null);

            ClientData clientData = analytics.Data.ClientSpecificData;
            string clientKey;
            List<string> filesForUpload;
            lock (clientData.Lock)
            { 
                // prepare to iterate through collection of files
                clientKey = analytics.ClientInfo.Key;
                // The cache store's result is cast to List<string>. With zero files the code falls
                // through to the counters check.
                filesForUpload = (List<string>)AnalyticsDataCacheStore.GetCacheFiles(clientKey);

                LoggingManager.Info(LogCategory.WebOperations, "Found {0} data files for sending...", filesForUpload.Count);

                // Example: three cached files lead to the event path even when counters are
                // pending, since counters are packed into the event payloads. Zero files with
                // sendable counters lead to a single counters-only payload.
                if (filesForUpload.Count > 0)
                {
                    // most efficient case - at least one event to upload.
                    // NOTE: Counters are included in JSON object.
                    AttemptToQueueEvents(clientData, filesForUpload);
                }
                else if (clientData.Counters.IsAppropriateToSend)
                {
                    // no events to upload, but do we have any counters?
                    AttemptToQueueCounters(clientData);
                }
                else
                {
                    // No events to upload, and no counters to send => just say yay :)
                    ReportEvent(Event.Completed, null);
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", GetHashCode(), ClientInfo);
        }

        /// <summary>
        /// Runs once per uploader result. Each uploader is removed before the count is read, so
        /// only the call that removes the last one sees zero and runs HandleAllUploadsComplete.
        /// </summary>
        internal void HandleChildComplete(NetworkRequestUploader uploader, NetworkResult result)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, child: 0x{1:x8}, childCount: {2}, childResult: {3}",
                GetHashCode(), uploader.GetHashCode(), activeRequests.Count, result);

            bool allChildrenComplete = false;
            int terminatedChildCount;

            lock (locker)
            {
                // Remove the child
                activeRequests.Remove(uploader);

                // pull results from the completed upload, if any..
                ProcessSingleChild(result);

                // determine if there's any remaining uploads running.
                terminatedChildCount = activeRequests.Count;
                // terminatedChildCount holds the number of uploaders still active, read while
                // locker is still held.
                allChildrenComplete = terminatedChildCount == 0;
            }

            // HandleAllUploadsComplete runs after locker is released and takes clientData.Lock on
            // its own.
            if (allChildrenComplete)
            {
                LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8} - all children complete!", GetHashCode());
                HandleAllUploadsComplete();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, child: 0x{1:x8}, childCount: {2}, childResult: {3}",
                GetHashCode(), uploader.GetHashCode(), activeRequests.Count, result);
        }

        #endregion

        public Uri UploadUrl
        {
            get
            {
                return uploadUrl;
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds one payload with no events. It contains new header and common-fields objects
        /// built from the event container's, a new list of the current counters and a new
        /// dictionary of the container's custom parameters.
        /// </summary>
        void AttemptToQueueCounters(ClientData clientData) 
        {
            ClientDataEventContainer eventContainer = clientData.EventContainer;

            JSONAnalytics jsonToTransmit = new JSONAnalytics();
            jsonToTransmit.Envelope.Header = new JSONAnalyticsHeader(eventContainer.Json.Envelope.Header);
            jsonToTransmit.Envelope.CommonFields = new JSONAnalyticsCommonFields(eventContainer.Json.Envelope.CommonFields);
            jsonToTransmit.Envelope.Counters = new List<JSONAnalyticsCounter>(clientData.Counters.ToList());

            jsonToTransmit.Envelope.CustomParameters = new Dictionary<string, object>(eventContainer.Json.Envelope.CustomParameters);
            var jsonObjects = new JSONAnalytics[]{ jsonToTransmit };

            QueueUploads(clientData, jsonObjects);
        }

        void AttemptToQueueEvents(ClientData clientData, List<string> fileNames)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, {1}, got {2} files...", GetHashCode(), ClientInfo, fileNames.Count);

            // The optimizer turns the file names and counters into the payload list. QueueUploads
            // then drops any payload that has neither events nor counters.
            List<JSONAnalytics> queueJsonObjects = JSONAnalyticsUploadOptimizer.PrepareJsonObjects(fileNames, clientData.Counters);
            QueueUploads(clientData, queueJsonObjects);

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, {1}", GetHashCode(), ClientInfo);
        }

        /// <summary>
        /// Processes a single child's results based on the request.
        /// </summary>
        void ProcessSingleChild(NetworkResult result)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, result: {1}", GetHashCode(), result);

            // Any exception below is logged and swallowed, so HandleChildComplete still finishes
            // counting children and the upload can reach completion.
            try
            {
                // Update the global sending results, used to eventually fire the public analytics send status update event
                sendingResultInfo.UpdateSendingStatuses(result);

                // purge any parts of items if required
                result.PurgeIfNeeded();

                // The status update and purge above happen for every result, successful or not;
                // the lines below handle failures only.
                bool wasSuccess = result.WasSuccessful;
                if (!wasSuccess)
                {
                    // Notify metrics
                    LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - was not succesful - propagating error info...", GetHashCode()); 

                    // A bad request does not invalidate the over-the-air config. Other errors do,
                    // but only once 24 hours have elapsed, and under the client data lock.
                    if (result.WasErrorAndNotBadRequest)
                    {
                        LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - invalidating CCS config (if 24 hours have elapsed)", GetHashCode());

                        ClientData clientData = analytics.Data.ClientSpecificData;
                        lock (clientData.Lock)
                        {
                            clientData.OverTheAirConfig.InvalidateConfigIf24HoursHaveElapsed();
                        }
                    }

                    LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - capturing any metric...", GetHashCode()); 
                    // The metric may be null; it is passed to MetricsProxy.Log as is.
                    MetricEvent metric = result.MetricOrNull;
                    analytics.MetricsProxy.Log(metric);

                    atLeastOneError = true;
                }
            }
            catch (Exception e) // protects against unexpected errors in the subsequent method calls.
            {
                LoggingManager.Exception(e);
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, result: {1}", GetHashCode(), result);
        }

        /// <summary>
        /// Runs once per coordinator, after the last child is removed. Under clientData.Lock,
        /// client data is told the outcome and the counters' in-progress flag is cleared. Both
        /// happen before analytics hears of the send result and before Completed is reported.
        /// </summary>
        void HandleAllUploadsComplete()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, at least one error: {1}", GetHashCode(), atLeastOneError);

            LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - waiting for client data lock...", GetHashCode()); 

            ClientData clientData = analytics.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - at least one error: {1} - informing client of upload completion...", GetHashCode(), atLeastOneError); 

                // Inform client data
                clientData.HandleUploadComplete(atLeastOneError);

                LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - counterSendInProgress: {1}, uploadPoliciesSendInProgress: {2}", GetHashCode(), clientData.Counters.IsSendInProgress, clientData.UploadPolicies.IsSendInProgress); 

                // Cleared unconditionally, whether or not counters were part of this upload.
                clientData.Counters.IsSendInProgress = false;

                LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - client data send states cleared", GetHashCode()); 
            }

            // We're done here - inform the task if we need to have another run (made while we were uploading!).
            LoggingManager.Info(LogCategory.WebOperations, "this: 0x{0:x8} - reporting completion to task", GetHashCode()); 
            // Hands the accumulated sendingResultInfo to analytics before the Completed event is
            // raised.
            ReportSendingComplete();

            ReportEvent(Event.Completed, null);

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, at least one error: {1}", GetHashCode(), atLeastOneError);
        }

        /// <summary>
        /// Returns true as soon as one payload has at least one counter, and false for an empty
        /// sequence.
        /// </summary>
        bool ContainsCounters(IEnumerable<JSONAnalytics> jsonObjects)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());

            bool hasCounters = false;
            foreach (var jsonObject in jsonObjects)
            {
                if (jsonObject.Envelope.Counters.Count > 0)
                {
                    hasCounters = true;
                    break;
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, hasCounters: {1}", GetHashCode(), hasCounters);

            return hasCounters;
        }

        /// <summary>
        /// Called from Run with clientData.Lock held. Payloads with neither counters nor events are
        /// skipped. If all are skipped, the method reports Completed itself, since no child would
        /// ever call HandleChildComplete.
        /// </summary>
        void QueueUploads(ClientData clientData, IEnumerable<JSONAnalytics> jsonObjects)
        {
            bool needUploaders = false;

            // Controls access to the activeRequests list, which may be modified by multiple threads.
            lock (locker)
            {
                // Do this in here to have it together with the upload initiation
                countersWereBeingSent = ContainsCounters(jsonObjects);

                foreach (var jsonObject in jsonObjects)
                {
                    var hasCounters = jsonObject.Envelope.Counters.Count > 0;
                    var hasEvents = jsonObject.Envelope.Events.Count > 0;

                    if (hasCounters || hasEvents) // No sense setting off an upload that contains nothing.
                    {
                        // Each uploader gets this coordinator so that it can report back through
                        // HandleChildComplete.
                        NetworkRequestUploader uploader = new NetworkRequestUploader(this, jsonObject);
                        activeRequests.Add(uploader);

                        needUploaders = true;
                    }
                }
            }

            // The send flags and the upload-initiation record are updated only when at least one
            // uploader exists.
            if (needUploaders)
            {
                clientData.Counters.IsSendInProgress = countersWereBeingSent;
                clientData.UploadPolicies.RecordUploadInitiation();

                // Every uploader is added before any Begin call. The loop holds locker, so a
                // HandleChildComplete on another thread waits and cannot remove entries while the
                // list is enumerated; a List changed during foreach throws
                // InvalidOperationException.
                lock (locker)
                {
                    foreach (NetworkRequestUploader networkRequestUploader in activeRequests)
                    {
                        networkRequestUploader.Begin();
                    }
                }
            }
            else
            {
                ReportEvent(Event.Completed, null);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Calls back into analytics.Client to report back to the queue.
        /// </summary>
        void ReportSendingComplete()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "");

            // sendingResultInfo is passed as the single object accumulated over all children.
            analytics.QueueReportSendingComplete(sendingResultInfo);

            LoggingManager.InfoExit(LogCategory.WebOperations, "");
        }

        #endregion
    }
}
