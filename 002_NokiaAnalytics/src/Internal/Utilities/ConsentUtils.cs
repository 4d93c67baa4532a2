/*
 * Accepts only the three defined consent values and rejects anything else, such as an integer cast
 * to AnalyticsConsentStatus.
 */
using System;

namespace Nokia.Analytics.Internal.Utilities
{
    internal static class ConsentUtils
    {
        public static void Validate(AnalyticsConsentStatus consent)
        {
            switch (consent)
            {
                case AnalyticsConsentStatus.NotYetSet:
                case AnalyticsConsentStatus.OptedOut:
                case AnalyticsConsentStatus.OptedIn:
                    break;
                // An out-of-range value throws ArgumentException, with the value in the message.
                default:
                    throw new ArgumentException(string.Format("Invalid consent value: {0}", consent), "consent");
            }
        }
    }
}
