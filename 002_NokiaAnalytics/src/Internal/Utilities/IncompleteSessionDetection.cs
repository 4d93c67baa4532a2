/*
 * Finds a previous session that ended without a stop event and records it as a session-stop event.
 * The tombstone store is checked first; only if it yields nothing is the stored incomplete-session
 * info compared with the current session. At most one event is produced. It gets the caller's
 * timestamp and is written to the cache using the stored session's common fields and identifiers.
 * Afterwards the incomplete info is reset and client data saved. The nested locks on data.Lock are
 * re-entered by the same thread and do not block.
 */
using System;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Storage;
using Nokia.Analytics.Internal.Utilities;


namespace Nokia.Analytics.Internal.Utilities
{
    internal static class IncompleteSessionDetection
    {
        public static void DetectMisuses(AnalyticsHandle analyticsClient, DateTime timestamp)
        {
            var data = analyticsClient.Data.ClientSpecificData;
            IncompleteEvent incompleteEvent;

            lock (data.Lock)
            {
                // The tombstone check runs first and always removes the tombstone record, so a
                // tombstone is consumed once even when the foreground check would also match.
                incompleteEvent = DetectIncompleteBackgroundSession(analyticsClient);

                if (incompleteEvent == null)
                    incompleteEvent = DetectIncompleteForegroundSession(analyticsClient);

                if (incompleteEvent != null)
                {
                    // This replaces the construction time with the time supplied by the caller.
                    incompleteEvent.Timestamp = timestamp;
                    WriteIncompleteEventToDisk(analyticsClient, incompleteEvent);
                }

                // The reset happens whether or not an event was written, so the same incomplete
                // info is not read again on the next initialization.
                if (data.Session.IncompleteInfo != null)
                    data.Session.IncompleteInfo.Reset();

                data.Save();
            }
        }


        private static IncompleteEvent DetectIncompleteForegroundSession(AnalyticsHandle analyticsClient)
        {
            IncompleteEvent incompleteEvent = null;

            ClientData data = analyticsClient.Data.ClientSpecificData;

            lock (data.Lock)
            {
                ClientDataSession session = data.Session;
                ClientDataSession.IncompleteSessionInfo incompleteInfo = session.IncompleteInfo;

                bool hasIncompleteSession = incompleteInfo.IsIncomplete && incompleteInfo.IsTrackable;

                if (hasIncompleteSession)
                {
                    // An event is produced only when the stored id differs from the current
                    // session id, ignoring case. For example, "ab12" and "AB12" count as the same
                    // session, so no event is created.
                    if (string.Compare(incompleteInfo.SessionId, session.Id, StringComparison.OrdinalIgnoreCase) != 0)
                        incompleteEvent = new IncompleteEvent(incompleteInfo, InternalEventType.SessionStopEvent, "aac.session.incomplete.foreground", "aac.session.incomplete.foreground");
                }
            }

            return incompleteEvent;
        }

        private static IncompleteEvent DetectIncompleteBackgroundSession(AnalyticsHandle analyticsClient)
        {
            IncompleteEvent incompleteEvent = null;

            ClientData data = analyticsClient.Data.ClientSpecificData;

            lock (data.Lock)
            {
                var store = new AnalyticsTombstoneStore();
                AnalyticsTombstoneStore.TombstoneMetaData tombstoneRecord = store.FindTombstoneRecord(data);

                // All three conditions must hold: a record exists, it has a session id, and its
                // state is not Inactive.
                if (tombstoneRecord != null && !string.IsNullOrEmpty(tombstoneRecord.SessionId) && tombstoneRecord.SessionState != ClientDataSession.SessionState.Inactive)
                {
                    incompleteEvent = new IncompleteEvent(tombstoneRecord.SessionId, InternalEventType.SessionStopEvent, "aac.session.incomplete.background", "aac.session.incomplete.background");

                    // The duration is added only when it is positive; a zero duration leaves the
                    // event without it.
                    if(tombstoneRecord.SessionDurationInSeconds > 0)
                        ClientDataSession.SessionTimingInfo.AugmentWithSessionDuration(incompleteEvent, tombstoneRecord.SessionDurationInSeconds);
                }

                store.RemoveTombstoneRecord(data);
            }

            return incompleteEvent;
        }


        private static void WriteIncompleteEventToDisk(AnalyticsHandle analyticsClient, AnalyticsEventData eventData)
        {
            ClientData data = analyticsClient.Data.ClientSpecificData;

            lock (data.Lock)
            {
                ClientDataSession session = data.Session;

                bool trackable = session.IncompleteInfo.IsTrackable;

                // Writing depends on the current IncompleteInfo being trackable, even for an event
                // found through the tombstone path.
                if (trackable)
                {
                    var json = new JSONAnalytics();
                    json.Envelope.Header = new JSONAnalyticsHeader(data.EventContainer.Json.Envelope.Header);

                    // The header comes from the live envelope, but the common fields and
                    // identifiers come from the stored incomplete session, so the event carries
                    // that session's context.
                    json.Envelope.CommonFields = new JSONAnalyticsCommonFields(session.IncompleteInfo.IncompleteSessionDetails);
                    json.Envelope.Identifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>(session.IncompleteInfo.IncompleteSessionIdentifiers);
                    // The session id comes from the IncompleteEvent when there is one; otherwise
                    // the stored incomplete session id is used.
                    json.Envelope.Events.Add(new JSONAnalyticsEvent(eventData is IncompleteEvent ? ((IncompleteEvent)eventData).SessionId : session.IncompleteInfo.SessionId, eventData));

                    analyticsClient.InternalCacheWrite(json);
                }
            }
        }


        /// <summary>
        /// Adds a session id to the event. The base constructor stamps DateTime.Now, which
        /// DetectMisuses then overwrites.
        /// </summary>
        private class IncompleteEvent : AnalyticsEventData
        {
            public IncompleteEvent(string sessionId, InternalEventType eventType, string screenName, string eventName)
                : base(eventType, screenName, eventName)
            {
                this.SessionId = sessionId;
            }

            public IncompleteEvent(ClientDataSession.IncompleteSessionInfo incompleteSessionInfo, InternalEventType eventType, string screenName, string eventName)
                : base(eventType, screenName, eventName)
            {
                this.SessionId = incompleteSessionInfo.SessionId;
            }

            public string SessionId { get; private set; }
        }
    }
}
