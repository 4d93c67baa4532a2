/*
 * Rejects any consent status other than OptedIn or OptedOut.
 */
using Nokia.InAppAnalytics.Internal.Logging;
using System;

namespace Nokia.InAppAnalytics.Internal.Utilities
{
    internal static class ConsentUtils
    {
        public static void Validate(AnalyticsConsentStatus consent)
        {
            LoggingManager.InfoEntry(LogCategory.API, "consent: {0}", consent);

            switch (consent)
            {
                case AnalyticsConsentStatus.OptedOut:
                case AnalyticsConsentStatus.OptedIn:
                    LoggingManager.InfoExit(LogCategory.API, "consent: {0}", consent);
                    break;
                // Any other value, including an undefined number cast to the enum, is logged as
                // critical and raises an ArgumentException naming "consent".
                default:
                    LoggingManager.Critical(string.Format("Invalid consent value: {0}", consent));
                    throw new ArgumentException(string.Format("Invalid consent value: {0}", consent), "consent");
            }
        }
    }
}
