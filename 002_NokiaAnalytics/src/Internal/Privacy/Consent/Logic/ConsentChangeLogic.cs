/*
 * Turns a detected consent change into reporting for one client. It first decides whether the
 * change may be reported, then logs a session start, a consent event and a session stop, and
 * queues a send for just this client. The session state is read before anything is logged, and it
 * picks the path. With an active session the existing envelope is reused: opt-out purges secondary
 * events and restarts as primary data, while opt-in refreshes identifiers before restarting.
 * Without a session a self-contained start, event and stop sequence is logged under a screen
 * chosen from the kind of change.
 */
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using System;

namespace Nokia.Analytics.Internal.Privacy.Consent.Logic
{
    /// <summary>
    /// This class handles the middle part of the logic when dealing with consent changes
    /// </summary>
    internal class ConsentChangeLogic
    {
        private readonly AnalyticsHandle handle;
        private readonly ClientData clientData;
        /// <summary>
        /// Every start, event and stop logged by this instance uses this one timestamp, so the
        /// whole sequence carries the moment of the change rather than the time each call runs.
        /// </summary>
        private readonly DateTime consentChangeTimestamp;

        public ConsentChangeLogic(AnalyticsHandle handle, DateTime timestamp)
        {
            // Store a reference to the analytics handle for use inside this class
            this.handle = handle;
            this.consentChangeTimestamp = timestamp;
            // Cached once; the session state and the event container are both read through it.
            this.clientData = handle.Data.ClientSpecificData;
        }

        /// <summary>
        /// Compare the two consent objects given and apply the change accordingly
        /// </summary>
        /// <param name="newConsent"></param>
        /// <param name="oldConsent"></param>
        /// <param name="changes"></param>
        public void ApplyConsentChange(ConsentState newConsent, ConsentState oldConsent, ConsentChanges changes)
        {
            // Read before any reporting, because the report methods apply session starts and stops
            // themselves.
            ClientDataSession.SessionState updateSessionState = this.clientData.Session.State;
            bool shouldUpdateConsent = IsConsentReportingPermitted(changes);
            
            if (shouldUpdateConsent)
            {
                // NotYetSet and any unrecognised status are reported as opt-out, so only an
                // explicit OptedIn produces opt-in reporting.
                switch (newConsent.SecondaryConsentStatus)
                {
                    case AnalyticsConsentStatus.OptedIn:
                        ReportOptIn(changes, updateSessionState);
                        break;
                    case AnalyticsConsentStatus.OptedOut:
                        ReportOptOut(changes, updateSessionState);
                        break;
                    case AnalyticsConsentStatus.NotYetSet:
                    default:
                        ReportOptOut(changes, updateSessionState);
                        break;
                }

                ClientDataSession.SessionState finalSessionState = this.clientData.Session.State;
            }
        }

        /// <summary>
        /// Reads the source from the global handle's consent manager, not from the handle given to
        /// the constructor. Example: AppFirstTimeUse is reported under Device but denied under
        /// Application; AppDisabledLogging and None are never reported; UserOptedIn and
        /// UserOptedOut always are; any other value stays false.
        /// </summary>
        private static bool IsConsentReportingPermitted(ConsentChanges changes)
        {
            bool shouldUpdateConsent = false;

            ConsentSourceType consentSourceType = HandleManager.Handle.ConsentManager.SourceType;

            switch (changes)
            {
                case ConsentChanges.AppFirstTimeUse:
                    switch (consentSourceType)
                    {
                        case ConsentSourceType.Application:
                            // Deny it!
                            shouldUpdateConsent = false;
                            break;
                        case ConsentSourceType.Device:
                            // Allow it!
                            shouldUpdateConsent = true;
                            break;
                    }
                    break;
                case ConsentChanges.AppDisabledLogging:
                    // Always DENY consent change when "disabled logging" is seen
                    shouldUpdateConsent = false;
                    break;
                case ConsentChanges.UserOptedIn:
                case ConsentChanges.UserOptedOut:
                    // Allow it!
                    shouldUpdateConsent = true;
                    break;
                case ConsentChanges.None:
                    break;
            }

            return shouldUpdateConsent;
        }

        private enum SessionReportingType
        {
            ConsentChanged, 
            FirstTimeUse,
            PrimaryData
        }

        /// <summary>
        /// Only AppFirstTimeUse maps to FirstTimeUse; None, the user opt-in and opt-out values and
        /// anything else map to ConsentChanged. PrimaryData is never produced here.
        /// </summary>
        private static SessionReportingType MapToReportType(ConsentChanges changes)
        {
            SessionReportingType reportType = SessionReportingType.ConsentChanged;

            switch (changes)
            {
                case ConsentChanges.None:
                case ConsentChanges.UserOptedIn:
                case ConsentChanges.UserOptedOut:
                    reportType = SessionReportingType.ConsentChanged;
                    break;
                case ConsentChanges.AppFirstTimeUse:
                    reportType = SessionReportingType.FirstTimeUse;
                    break;
                default:
                    break;
            }

            return reportType;
        }

        //handling opt-out: first call prior to session state switch
        //handling opt-in: call after session state witch
        private void ReportOptOut(ConsentChanges changes, ClientDataSession.SessionState sessionState)
        {
            // A session state other than Inactive or Active falls through, and nothing is logged
            // or sent.
            switch (sessionState)
            {
                case ClientDataSession.SessionState.Inactive:
                    ReportOptOutWithoutActiveSession(changes);
                    break;
                case ClientDataSession.SessionState.Active:
                    ReportOptOutWithActiveSession(changes);
                    break;
            }
        }

        private void ReportOptIn(ConsentChanges changes, ClientDataSession.SessionState sessionState)
        {
            // As with opt-out, any other session state logs and sends nothing.
            switch (sessionState)
            {
                case ClientDataSession.SessionState.Inactive:
                    ReportOptInWithoutActiveSession(changes);
                    break;
                case ClientDataSession.SessionState.Active:
                    ReportOptInWithActiveSession(changes);
                    break;
            }
        }

        //JSON envelope is reused: remove all secondary-based events + don't start a new sequence - the one which is already given will be re-used.
        private void ReportOptOutWithActiveSession(ConsentChanges changes)
        {
            // Purging comes first so the secondary events already in the envelope are dropped
            // before the opt-out event is added.
            this.JsonEnvelopePurgeSecondaryEvents();
            this.LogConsentEvent(AnalyticsConsentStatus.OptedOut);
            // The current session is closed under the change screen and reopened as primaryUsage,
            // so logging that follows an opt-out continues in a primary-data session.
            this.LogConsentChangeStop();
            this.LogConsentChangeStart(SessionReportingType.PrimaryData);
            this.InitiateDataSend();
        }

        private void ReportOptOutWithoutActiveSession(ConsentChanges changes)
        {
            // Example: AppFirstTimeUse gives FirstTimeUse, so start, event and stop all use the
            // ftu screen; UserOptedOut gives ConsentChanged and the change screen.
            SessionReportingType reportType = MapToReportType(changes);
            this.LogConsentChangeStart(reportType);
            this.LogConsentEvent(AnalyticsConsentStatus.OptedOut, reportType);
            this.LogConsentChangeStop(reportType);
            this.InitiateDataSend();
        }

        //JSON envelope is reused: might need to update RID to the current one. Don't start a new sequence - the one which is already given will be re-used.
        private void ReportOptInWithActiveSession(ConsentChanges changes)
        {
            // The opt-in event goes into the current session before it is stopped; identifiers are
            // then reapplied so the session started next carries the latest ones.
            this.LogConsentEvent(AnalyticsConsentStatus.OptedIn);
            this.LogConsentChangeStop();
            this.JsonEnvelopeApplyLatestRID();
            // Restarts with the default ConsentChanged start data, unlike the opt-out path, which
            // restarts as PrimaryData.
            this.LogConsentChangeStart();
            this.InitiateDataSend();
        }

        private void ReportOptInWithoutActiveSession(ConsentChanges changes)
        {
            // Same sequence as the inactive opt-out path; only the logged status differs.
            SessionReportingType reportType = MapToReportType(changes);
            this.LogConsentChangeStart(reportType);
            this.LogConsentEvent(AnalyticsConsentStatus.OptedIn, reportType);
            this.LogConsentChangeStop(reportType);
            this.InitiateDataSend();
        }

        /// <summary>
        /// Applies the latest identifiers to the JSON envelope
        /// </summary>
        private void JsonEnvelopeApplyLatestRID()
        {
            this.clientData.EventContainer.ApplyIdentifiers();
        }

        /// <summary>
        /// Removes the secondary events from the JSON envelope
        /// </summary>
        private void JsonEnvelopePurgeSecondaryEvents()
        {
            ClientDataEventContainer eventContainer = this.clientData.EventContainer;
            eventContainer.ClearSecondaryEvents();
        }

        /// <summary>
        /// Called before logging the FTUT(Opt-Out) event, but after the app and handle has been initialized
        /// </summary>
        private void LogConsentChangeStart(SessionReportingType reportType = SessionReportingType.ConsentChanged)
        {
            AnalyticsAsyncStartData startData = null;
            switch (reportType)
            {
                case SessionReportingType.ConsentChanged:
                    startData = new AnalyticsAsyncStartData("aac.privacy.consent.change", "aac.privacy.consent.change", null);
                    break;
                case SessionReportingType.FirstTimeUse:
                    startData = new AnalyticsAsyncStartData("aac.privacy.consent.ftu", "aac.privacy.consent.ftu", null);
                    break;
                case SessionReportingType.PrimaryData:
                    startData = new AnalyticsAsyncStartData("primaryUsage", "primaryUsage", null);
                    break;
            }
            // Switches off the opted-out name override for these starts, so each keeps the name
            // chosen above.
            startData.OverrideScreenAndEventNameIfOptedOut = false;
            // SendSessionStart is false because InitiateDataSend queues a single send after the whole
            // start, event and stop sequence.
            startData.SendSessionStart = false;
            // Applied with the shared change timestamp rather than the current time.
            this.handle.InternalApplySessionStart(consentChangeTimestamp, startData);
        }

        /// <summary>
        /// Called after logging the FTUT(Opt-Out) event
        /// </summary>
        private void LogConsentChangeStop(SessionReportingType reportType = SessionReportingType.ConsentChanged)
        {
            // A PrimaryData stop keeps this change screen, since its case assigns nothing.
            string screenName = "aac.privacy.consent.change";
            switch (reportType)
            {
                case SessionReportingType.ConsentChanged:
                    screenName = "aac.privacy.consent.change";
                    break;
                case SessionReportingType.FirstTimeUse:
                    screenName = "aac.privacy.consent.ftu";
                    break;
                case SessionReportingType.PrimaryData:
                    break;
            }

            // The same string is passed as both names, matching the start, which also uses one
            // name for screen and event.
            this.handle.InternalApplySessionStop(consentChangeTimestamp, screenName, screenName, false);
        }

        private void LogConsentEvent(AnalyticsConsentStatus status, SessionReportingType reportType = SessionReportingType.ConsentChanged)
        {
            // Defaults to opt-in; NotYetSet is logged as opt-out, in line with how
            // ApplyConsentChange reports it.
            string consentEvent = "aac.privacy.consent.optIn";
            InternalEventType eventType = InternalEventType.PrimaryDataConsentOptIn;
            switch (status)
            {
                case AnalyticsConsentStatus.OptedIn:
                    consentEvent = "aac.privacy.consent.optIn";
                    eventType = InternalEventType.PrimaryDataConsentOptIn;
                    break;
                case AnalyticsConsentStatus.NotYetSet:
                case AnalyticsConsentStatus.OptedOut:
                    eventType = InternalEventType.PrimaryDataConsentOptOut;
                    consentEvent = "aac.privacy.consent.optOut";
                    break;
            }

            // Only FirstTimeUse changes the screen; ConsentChanged and PrimaryData both log under
            // the change screen.
            string screenName = "aac.privacy.consent.change";
            if (reportType == SessionReportingType.FirstTimeUse)
            {
                screenName = "aac.privacy.consent.ftu";
            }

            AnalyticsEventData optOutData = new AnalyticsEventData(eventType, screenName, consentEvent, consentChangeTimestamp, null);
            this.handle.InternalLogEvent(optOutData);
        }

        /// <summary>
        /// Call this when ConsentChange is needed
        /// </summary>
        private void InitiateDataSend()
        {
            // Each report path calls this once, after its stop, sending only this client's data.
            this.handle.QueueDataSend(AnalyticsHandle.SendType.JustThisClient);
        }
    }
}
