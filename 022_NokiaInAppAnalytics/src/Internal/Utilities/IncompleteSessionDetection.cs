/*
 * Finds a previous session that ended without a session stop and logs a synthetic stop event for
 * it. DetectMisuses first checks the tombstone store for a deactivated session that was never
 * reactivated. Only if that finds nothing does it check the session's incomplete-session info, so
 * at most one event is logged per call. The event is logged under the old session's id by
 * temporarily switching the session state, and client data is saved afterwards either way. The
 * nested locks on clientData.Lock are re-entered by the same thread, which C# lock allows.
 */
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Storage;

namespace Nokia.InAppAnalytics.Internal.Utilities
{
    /// <summary>
    /// This class detects issues wehere a client has terminated an active session without ending that sesison.
    /// </summary>
    internal static class IncompleteSessionDetection
    {

        /// <summary>
        /// Adds the old session's id to an event built with no parameters and the current time as
        /// its timestamp.
        /// </summary>
        private class IncompleteEvent : AnalyticsEventData
        {
            #region Properties

            public string SessionId { get; private set; }

            #endregion

            #region Constructors

            public IncompleteEvent(string sessionId, InternalEventType eventType, string screenName, string eventName) :
                base(eventType, screenName, eventName, null)
            {
                SessionId = sessionId;
            }

            public IncompleteEvent(ClientDataSession.IncompleteSessionInfo incompleteSessionInfo, InternalEventType eventType, string screenName, string eventName) :
                base(eventType, screenName, eventName, null)
            {
                SessionId = incompleteSessionInfo.SessionId;
            }

            #endregion
        }

        #region Public Methods

        /// <summary>
        /// Detect a deactivated or incomplete previous session and log it.
        /// </summary>
        /// <param name="analyticsClient">parent analytics client</param>
        public static void DetectMisuses(Analytics analyticsClient)
        {
            ClientData clientData = analyticsClient.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // Whichever path finds a session resets the incomplete-session info, so the same
                // session is not reported by both.
                IncompleteEvent incompleteEvent = DetectDeactivatedAndNotReactivatedSession(analyticsClient);
                if (incompleteEvent == null)
                {
                    incompleteEvent = DetectIncompleteSession(analyticsClient);
                }

                if (incompleteEvent != null)
                {
                    LogEvent(analyticsClient, incompleteEvent, incompleteEvent.SessionId);
                }

                // Saved whether or not an event was logged.
                clientData.Save();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Detect an incomplete session (no session stop event)
        /// </summary>
        private static IncompleteEvent DetectIncompleteSession(Analytics analyticsClient)
        {
            IncompleteEvent incompleteEvent = null;

            ClientData clientData = analyticsClient.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                ClientDataSession session = clientData.Session;
                ClientDataSession.IncompleteSessionInfo incompleteSimInfo = session.IncompleteInfo;
                bool isIncompleteSession = incompleteSimInfo.IsIncomplete;
                if (isIncompleteSession)
                {
                    incompleteEvent = new IncompleteEvent(incompleteSimInfo,
                        InternalEventType.SessionStopEvent, "unfinishedSession", "unfinishedSession");

                    // Reset after the event is built, so the next call no longer reports this
                    // session.
                    incompleteSimInfo.Reset();
                }
            }

            return incompleteEvent;
        }

        /// <summary>
        /// Detect a deactivated and not reactivated session
        /// </summary>
        private static IncompleteEvent DetectDeactivatedAndNotReactivatedSession(Analytics analyticsClient)
        {
            IncompleteEvent incompleteEvent = null;

            ClientData clientData = analyticsClient.Data.ClientSpecificData;
            lock (clientData.Lock)
            {
                // We get data from the tombstone store.
                var tombstoneStore = new AnalyticsTombstoneStore();
                AnalyticsTombstoneStore.TombstoneMetaData tombstoneRecord = tombstoneStore.FindTombstoneRecord(clientData); 
                // A record counts only with a non-empty session id and a state other than
                // Inactive. Example: a record left by an active session with 120 seconds of
                // duration yields a "deactivatedSession" stop event carrying that duration, while
                // 0 seconds yields the event without it.
                if (tombstoneRecord != null
                    && (!string.IsNullOrEmpty(tombstoneRecord.SessionId))
                    && (tombstoneRecord.SessionState != ClientDataSession.SessionState.Inactive))
                {
                    incompleteEvent = new IncompleteEvent(tombstoneRecord.SessionId,
                        InternalEventType.SessionStopEvent, "deactivatedSession", "deactivatedSession");

                    if (tombstoneRecord.SessionDurationInSeconds > 0)
                    {
                        ClientDataSession.SessionTimingInfo.AugmentWithSessionDuration(incompleteEvent,
                            tombstoneRecord.SessionDurationInSeconds);
                    }

                    clientData.Session.IncompleteInfo.Reset();
                }

                // Removed whether or not it produced an event, so each record is considered only
                // once.
                tombstoneStore.RemoveTombstoneRecord(clientData);
            }

            return incompleteEvent;
        }

        /// <summary>
        /// Log specified event
        /// </summary>
        /// <param name="eventData">event</param>
        /// <param name="sessionId">a session's id</param>
        private static void LogEvent(Analytics analyticsClient, AnalyticsEventData eventData, string sessionId)
        {
            // Takes no lock of its own; it runs only from DetectMisuses, inside clientData.Lock.
            ClientData clientData = analyticsClient.Data.ClientSpecificData;
            {
                ClientDataSession session = clientData.Session;
                // Makes the logged event belong to the old session's id. The finally block
                // restores the original state even if LogEventSync throws.
                session.TemporarilySwitchSessionState(sessionId);

                try
                {
                    analyticsClient.LogEventSync(eventData);
                }
                finally
                {
                    session.RestoreOriginalSessionState();
                }
            }
        }

        #endregion
    }
}
