using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Privacy.Framework;

namespace Nokia.Analytics.Internal.Privacy.Rules
{
    /// <summary>
    /// Decides, per event, what the consent in force allows (the privacy decision) and how the
    /// event fits the client's session (the business decision). Secondary consent (OptedIn) allows
    /// all events; without it only the primary data events (basic usage, the consent changes),
    /// their session start and stop are allowed: always where the application supplies consent
    /// (it asks no primary consent), once the user accepted it where the device does; a device
    /// source whose primary consent is not yet known allows nothing yet.
    /// </summary>
    internal class EventLoggingRules
    {
        private const string CONSENT_CHANGE_SCREEN = "aac.privacy.consent.change";

        private readonly ConsentSource consentSource;

        public EventLoggingRules(ConsentSource consentSource)
        {
            this.consentSource = consentSource;
        }

        /// <summary>
        /// The secondary (full analytics) consent in force.
        /// </summary>
        public AnalyticsConsentStatus CurrentConsent
        {
            get
            {
                ConsentState state = this.consentSource.CurrentConsentState;
                return state == null ? AnalyticsConsentStatus.NotYetSet : state.SecondaryConsentStatus;
            }
        }

        /// <summary>
        /// True while primary data may be collected but not full analytics.
        /// </summary>
        public bool IsOnlyPrimaryDataCollectionAllowed
        {
            get
            {
                ConsentState state = this.consentSource.CurrentConsentState;
                return state != null
                    && (state.Type == ConsentSourceType.Application || state.PrimaryConsentStatus == PrimaryConsentStatus.Accepted)
                    && state.SecondaryConsentStatus != AnalyticsConsentStatus.OptedIn;
            }
        }

        public LoggingDecision IsLoggingAllowed(ClientData data, AnalyticsEventData eventData)
        {
            LoggingDecision decision = new LoggingDecision();
            ConsentState state = this.consentSource.CurrentConsentState;

            if (state == null ||
                (state.Type == ConsentSourceType.Device && state.PrimaryConsentStatus == PrimaryConsentStatus.NotYetSet))
            {
                decision.PrivacyDecision = LoggingDecision.PrivacyLoggingDecision.DisallowedNoPrimaryConsent;
                decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.DisallowedNoPrimaryConsent;
                return decision;
            }

            bool primaryOnly = this.IsOnlyPrimaryDataCollectionAllowed;
            decision.PrivacyDecision = (state.SecondaryConsentStatus == AnalyticsConsentStatus.OptedIn || (primaryOnly && eventData.IsPrimary))
                ? LoggingDecision.PrivacyLoggingDecision.Allowed
                : LoggingDecision.PrivacyLoggingDecision.Disallowed;

            ClientDataSession session = data.Session;
            if (eventData.IsSessionStart)
            {
                decision.BusinessDecision = primaryOnly
                    ? LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataSessionStart
                    : LoggingDecision.BusinessLoggingDecision.Allowed;
            }
            else if (session.State == ClientDataSession.SessionState.Inactive)
            {
                decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.DisallowedSessionNotStarted;
            }
            else if (eventData.IsSessionStop)
            {
                if (primaryOnly)
                {
                    decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataSessionStop;
                }
                else if (decision.PrivacyDecision == LoggingDecision.PrivacyLoggingDecision.Disallowed &&
                         string.CompareOrdinal(eventData.ScreenName, CONSENT_CHANGE_SCREEN) == 0)
                {
                    // The stop that closes a session on opt-out is still logged.
                    decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.AllowedSessionRestartSessionStop;
                }
                else
                {
                    decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.Allowed;
                }
            }
            else if (eventData.IsPrimary)
            {
                decision.BusinessDecision = primaryOnly
                    ? LoggingDecision.BusinessLoggingDecision.AllowedPrimaryDataEvent
                    : LoggingDecision.BusinessLoggingDecision.Allowed;
            }
            else if (session.HasOptedInDuringActiveSession)
            {
                decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.DisallowedOptInDuringActiveSession;
            }
            else if (session.IsCapped)
            {
                decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.DisallowedCappedSession;
            }
            else
            {
                decision.BusinessDecision = LoggingDecision.BusinessLoggingDecision.Allowed;
            }

            return decision;
        }
    }
}
