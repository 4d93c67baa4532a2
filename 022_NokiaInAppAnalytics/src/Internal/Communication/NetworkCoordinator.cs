/*
 * Runs one network session for the analytics client as a small state machine. Begin checks the
 * upload policies under the client data lock and then does one of three things: it aborts, it
 * fetches configuration first, or it goes straight to uploading. Each phase is a NetworkRequest
 * subclass. The request's Completed event calls back into RunNextState to move on, from
 * Configuring to Uploading to Complete, while its Aborted event ends the session. The private
 * locker guards currentState and networkRequest; C# locks are reentrant, so a request that reports
 * its event synchronously from inside Run re-enters on the same thread without deadlock. Both
 * endings call HandleNetworkAccessEnding on the upload policies and then raise Completed or
 * Aborted.
 */
using System;
using System.Net.NetworkInformation;
using Nokia.InAppAnalytics.Internal.Data;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Metrics;

namespace Nokia.InAppAnalytics.Internal.Communication
{
    internal class NetworkCoordinator
    {
        #region Inner Classes and Enumerations

        /// <summary>
        /// Session phases. Beginning is listed first, so a new instance, whose field holds the enum
        /// default, starts in Beginning. Aborted and Complete are terminal: RunNextState takes no
        /// further step in either.
        /// </summary>
        private enum State
        {
            /// <summary>
            /// Processing has begun on this instance - we will initiate configuration
            /// or uploading based on the client receiving an OTA config recently.
            /// </summary>
            Beginning,

            /// <summary>
            /// Processing has been aborted with this instance.
            /// </summary>
            Aborted,

            /// <summary>
            /// We're in the process of requesting the configuration.
            /// </summary>
            Configuring,

            /// <summary>
            /// We're in the process uploading analytics bundles.
            /// </summary>
            Uploading,

            /// <summary>
            /// Processing has ended ith this instance.
            /// </summary>
            Complete
        }

        public delegate void NetworkOperationCompleted();

        /// <summary>
        /// Signature of Aborted. The exception is the one a request reported, or null when the
        /// policy check refused to start.
        /// </summary>
        public delegate void NetworkOperationAborted(Exception exception);

        #endregion

        /// <summary>
        /// Starts as Beginning, the enum default, and is written only through ChangeState.
        /// </summary>
        private State currentState;

        /// <summary>
        /// The request for the current phase. It is set before it runs and cleared when it reports
        /// Completed or Aborted.
        /// </summary>
        private NetworkRequest networkRequest;

        /// <summary>
        /// Guards currentState and networkRequest; every state transition runs with it held.
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// Status queued by ReportSendingFailure on abort. It becomes FailedNoNetwork only when the
        /// policy check returns NoNetwork; every other abort, including one reported by a request,
        /// sends FailedOther.
        /// </summary>
        private AnalyticsSendStatusArgs.SendingStatus sendingStatusToReportWhenAborted =
            AnalyticsSendStatusArgs.SendingStatus.FailedOther;

        /// <summary>
        /// This event is raised when processing has terminated successfully.
        /// </summary>
        public event NetworkOperationCompleted Completed;

        /// <summary>
        /// Raised once the session aborts, with the exception a request reported, or null when the
        /// policy check refused.
        /// </summary>
        public event NetworkOperationAborted Aborted;

        private readonly Analytics analytics;

        private readonly ClientData clientData;

        /// <summary>
        /// Keeps the client-specific data; its Lock and UploadPolicies are used by the policy check
        /// and by both ending paths.
        /// </summary>
        public NetworkCoordinator(Analytics analytics)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());

            this.analytics = analytics;
            clientData = analytics.Data.ClientSpecificData;

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());
        }

        /// <summary>
        /// Main entry point.  The caller must attach a event handler for the Completed event
        /// before calling Begin().
        /// </summary>
        public void Begin()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, currrent state: {1}", GetHashCode(),
                                     currentState);

            // Same lock that RunNextState and the request callbacks take, so the first step,
            // including a request it starts, runs as one unit with respect to those callbacks.
            lock (locker)
            {
                RunNextState();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, currrent state: {1}", GetHashCode(),
                                    currentState);
        }

        private void HandleNetworkRequestEvent(NetworkRequest request, NetworkRequest.Event eventType,
                                               Exception exceptionInfo)
        {
            // Builds a log label from the request's ToString text with the namespace prefix
            // removed plus its hash. For a plain type name this gives something like
            // "NetworkRequestConfigurator(0x0012ab34)".
            var requestType = request.ToString().Replace("Nokia.InAppAnalytics.Internal.Communication.", string.Empty) +
                              string.Format("(0x{0:x8})", request.GetHashCode());

            LoggingManager.InfoEntry(LogCategory.WebOperations,
                                     "this: 0x{0:x8}, request: 0x{1:x8}, state: {2}, eventType: {3}, requestType: {4}, exception: {5}",
                                     GetHashCode(), request.GetHashCode(), currentState, eventType, requestType,
                                     exceptionInfo);

            lock (locker)
            {
                LoggingManager.Info(LogCategory.WebOperations,
                                    "Got lock - this: 0x{0:x8}, state: {1}, eventType: {2}, requestType: {3}, exception: {4}",
                                    GetHashCode(), currentState, eventType, requestType, exceptionInfo);

                // Only Completed and Aborted act; Starting events are logged and otherwise
                // ignored.
                if (eventType == NetworkRequest.Event.Completed)
                {
                    // Unsubscribes and clears the finished request before moving on. The next
                    // phase can then install its own request, and later events from the old one no
                    // longer reach this handler.
                    networkRequest.EventHandler -= HandleNetworkRequestEvent;
                    networkRequest = null;

                    // Advances based on the state set when this request started: Configuring leads
                    // to uploading, and Uploading leads to completion.
                    RunNextState();
                }
                else if (eventType == NetworkRequest.Event.Aborted)
                {
                    // Same cleanup as on completion, but the session ends instead of advancing.
                    networkRequest.EventHandler -= HandleNetworkRequestEvent;
                    networkRequest = null;

                    LoggingManager.Warn("Aborting network coordinator - exception: {0}", exceptionInfo);

                    ReportAborted(exceptionInfo);
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations,
                                    "this: 0x{0:x8}, state: {1}, eventType: {2}, requestType: {3}, exception: {4}",
                                    GetHashCode(), currentState, eventType, requestType, exceptionInfo);
        }

        private void ChangeState(State newState)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, existing: {1}, new: {2}",
                                     GetHashCode(), currentState, newState);

            // Placeholder only; it is overwritten under the lock before it is logged.
            var previousState = State.Beginning;
            lock (locker)
            {
                previousState = currentState;
                currentState = newState;
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, new: {1}, previous: {2}", GetHashCode(),
                                    currentState, previousState);
        }

        private void RunNextState()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, currrent state: {1}", GetHashCode(),
                                     currentState);

            lock (locker)
            {
                // Maps the phase that just finished to the next action. Aborted has no case, so a
                // call after an abort does nothing, as does a call in Complete.
                switch (currentState)
                {
                    case State.Beginning:
                        HandleStateBeginning();
                        break;

                    case State.Configuring:
                        // Configuration finished, so the upload phase starts next.
                        InitiateStateUploading();
                        break;

                    case State.Uploading:
                        // Upload finished, so the session reports success.
                        HandleStateComplete();
                        break;

                    case State.Complete:
                        // do nothing, everything is finished!
                        break;
                }
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, new state: {1}", GetHashCode(),
                                    currentState);
        }

        private void HandleStateBeginning()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());

            //determine if it's okay to do network stuff
            var reportAbort = true;
            // Placeholder only; the policy result replaces it inside the lock.
            var initiationResult = ClientDataUploadPolicies.UploadInitiationStatus.NothingToUpload;

            // Held so the policy check and the HandleNetworkAccessBeginning call happen together,
            // with no other user of the client data lock in between.
            lock (clientData.Lock)
            {
                initiationResult = clientData.UploadPolicies.CheckUploadInitiationRules();
                LoggingManager.InfoExit(LogCategory.WebOperations, "policy check result: {0}", initiationResult);

                // Only OTAConfigRequestNeeded and OkToSend let the session start, and both mark
                // network access as begun. NoNetwork aborts with FailedNoNetwork, and
                // NothingToUpload or any other result aborts with FailedOther.
                switch (initiationResult)
                {
                    case ClientDataUploadPolicies.UploadInitiationStatus.OTAConfigRequestNeeded:
                    case ClientDataUploadPolicies.UploadInitiationStatus.OkToSend:
                        clientData.UploadPolicies.HandleNetworkAccessBeginning();
                        reportAbort = false;
                        break;

                    case ClientDataUploadPolicies.UploadInitiationStatus.NoNetwork:
                        this.sendingStatusToReportWhenAborted =
                            AnalyticsSendStatusArgs.SendingStatus.FailedNoNetwork;
                        break;
                }
            }

            //Note that we shouldn't need to hold on to the lock for any further operations, 
            //because no other operations are allowed to access the network.

            if (reportAbort == true)
            {
                // Aborts with no exception, so Aborted handlers receive null on this path.
                ReportAborted();
            }
            else if (initiationResult == ClientDataUploadPolicies.UploadInitiationStatus.OTAConfigRequestNeeded)
            {
                // Configuration comes first when needed; uploading then follows when that request
                // reports Completed.
                InitiateStateConfiguring();
            }
            else if (initiationResult == ClientDataUploadPolicies.UploadInitiationStatus.OkToSend)
            {
                InitiateStateUploading();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}", GetHashCode());
        }

        private void HandleStateComplete()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "state: {0}", currentState);

            ReportComplete();

            LoggingManager.InfoExit(LogCategory.WebOperations, "state: {0}", currentState);
        }

        /// <summary>
        /// Run the network configuration routines.
        /// </summary>
        private void InitiateStateConfiguring()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, networkRequest: {1}, state: {2}",
                                     GetHashCode(), networkRequest != null, currentState);

            // The order matters: the handler is attached and the state set before Run. A request
            // that reports Completed synchronously inside Run is then seen in the Configuring
            // state and advances to uploading. If the state were set afterwards, RunNextState
            // would still find Beginning and rerun the policy check.
            lock (locker)
            {
                networkRequest = new NetworkRequestConfigurator(analytics);
                networkRequest.EventHandler += HandleNetworkRequestEvent;
                ChangeState(State.Configuring);
                networkRequest.Run();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, networkRequest: {1}, state: {2}",
                                    GetHashCode(), networkRequest != null, currentState);
        }

        /// <summary>
        /// Run the network upload routines.
        /// </summary>
        private void InitiateStateUploading()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, networkRequest: {1}, state: {2}",
                                     GetHashCode(), networkRequest != null, currentState);

            lock (locker)
            {
                // Same order as in the configuring step: subscribe, set Uploading, then Run, so an
                // immediate completion leads straight to HandleStateComplete.
                networkRequest = new NetworkRequestUploadCoordinator(analytics);
                networkRequest.EventHandler += HandleNetworkRequestEvent;
                ChangeState(State.Uploading);
                networkRequest.Run();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations, "this: 0x{0:x8}, networkRequest: {1}, state: {2}",
                                    GetHashCode(), networkRequest != null, currentState);
        }

        private void ReportComplete()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "this: 0x{0:x8}, networkRequest: {1}, state: {2}",
                                     GetHashCode(), networkRequest != null, currentState);

            // The state moves to Complete before handlers run, so a Begin call made from a
            // Completed handler does nothing.
            ChangeState(State.Complete);
            // Releases the network access taken in HandleStateBeginning before the caller is
            // notified.
            clientData.UploadPolicies.HandleNetworkAccessEnding();

            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            var eventHandler = Completed;
            if (eventHandler != null)
            {
                eventHandler();
            }

            LoggingManager.InfoExit(LogCategory.WebOperations,
                                    "this: 0x{0:x8}, networkRequest: {1}, state: {2}", GetHashCode(),
                                    networkRequest != null, currentState);
        }

        private void ReportAborted(Exception exceptionInfo = null)
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations,
                                     "this: 0x{0:x8}, networkRequest: {1}, state: {2}, exception: {3}", GetHashCode(),
                                     networkRequest != null, currentState, exceptionInfo);
            // Aborted has no case in RunNextState, so no further step runs after this.
            ChangeState(State.Aborted);
            // Called on every abort, including an abort from the policy check where
            // HandleNetworkAccessBeginning was not called.
            clientData.UploadPolicies.HandleNetworkAccessEnding();

            // Only the abort path queues a send-status report here; ReportComplete queues none.
            ReportSendingFailure();

            var eventHandler = Aborted;

            if (eventHandler != null)
            {
                eventHandler(exceptionInfo);
            }

            LoggingManager.InfoExit(LogCategory.WebOperations,
                                    "this: 0x{0:x8}, networkRequest: {1}, state: {2}, exception: {3}", GetHashCode(),
                                    networkRequest != null, currentState, exceptionInfo);
        }

        private void ReportSendingFailure()
        {
            LoggingManager.InfoEntry(LogCategory.WebOperations, "");

            // The status is FailedNoNetwork after a NoNetwork policy result, and FailedOther
            // otherwise.
            var eventArgs = new AnalyticsSendStatusArgs(sendingStatusToReportWhenAborted);
            analytics.QueueReportSendingComplete(eventArgs);

            LoggingManager.InfoExit(LogCategory.WebOperations, "");
        }
    }
}
