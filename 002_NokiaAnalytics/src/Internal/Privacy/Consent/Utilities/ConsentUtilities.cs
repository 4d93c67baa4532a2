using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using System;

namespace Nokia.Analytics.Internal.Privacy.Consent.Utilities
{
    internal static class ConsentUtilities
    {
        /// <summary>
        /// Ensures that the input is one of the three possible values
        /// </summary>
        /// <param name="consent"></param>
        public static void ValidateSecondaryConsent(AnalyticsConsentStatus consent)
        {
            switch (consent)
            {
                case AnalyticsConsentStatus.NotYetSet:
                case AnalyticsConsentStatus.OptedOut:
                case AnalyticsConsentStatus.OptedIn:
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid consent value: {0}", consent), "consent");
            }
        }

        public static ConsentChanges CompareConsents(ConsentState newConsentStatus, ConsentState oldConsentStatus)
        {
            ConsentChanges change = ConsentChanges.None;
            bool statusChanged = oldConsentStatus.SecondaryConsentStatus != newConsentStatus.SecondaryConsentStatus;

            // A change of type or a default previous state is treated as first use, even if the
            // status itself is unchanged, for example Application/OptedIn to Device/OptedIn.
            if (oldConsentStatus.IsDefault || oldConsentStatus.Type != newConsentStatus.Type)
            {
                // Handle the case when the consent has been overwritten by another consent algo implementation
                change = ConsentChanges.AppFirstTimeUse;
            }
            else if (statusChanged == true)
            {
                // Handle the case when the consent status has been changed by another consent algo implementation
                if (newConsentStatus.SecondaryConsentStatus == AnalyticsConsentStatus.OptedIn)
                {
                    change = ConsentChanges.UserOptedIn;
                }
                else if(newConsentStatus.SecondaryConsentStatus == AnalyticsConsentStatus.OptedOut)
                {
                    change = ConsentChanges.UserOptedOut;
                }
                else if (newConsentStatus.SecondaryConsentStatus == AnalyticsConsentStatus.NotYetSet)
                {
                    // Going back to NotYetSet maps to AppDisabledLogging, which is never reported.
                    change = ConsentChanges.AppDisabledLogging;
                }
                else
                {
                    // Only reached with an undefined enum value, which is then treated as opt-out.
                    change = ConsentChanges.UserOptedOut;
                }
            }
            
            return change;
        }
    }
}
