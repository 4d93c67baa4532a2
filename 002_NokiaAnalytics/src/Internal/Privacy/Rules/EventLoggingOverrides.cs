/*
 * Renames a session-start event to primaryUsage when the client's rules allow only primary data
 * collection, leaving consent-change session starts and all other events unchanged.
 */
using Nokia.Analytics.Internal.Data.Client;

namespace Nokia.Analytics.Internal.Privacy.Rules
{
    internal static class EventLoggingOverrides
    {
        public static void CheckForAndApplyPrimaryDataOverride(AnalyticsEventData eventData, ClientData clientData)
        {
            if (eventData.IsSessionStart)
            {
                EventLoggingRules rules = clientData.LoggingRules;
                // Consent-change starts return early and keep their own names.
                if (eventData.IsSessionStartConsentChange)
                {
                    return;
                }
                if (rules.IsOnlyPrimaryDataCollectionAllowed)
                {
                    eventData.ScreenName = "primaryUsage";
                    eventData.EventName = "primaryUsage";
                }
            }
        }
    }
}
