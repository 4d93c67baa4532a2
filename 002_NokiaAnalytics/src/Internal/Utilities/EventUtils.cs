/*
 * Maps internal event types to fixed three-character codes that are written into the CSV output.
 */
#region

using Nokia.Analytics.Internal.Enums;

#endregion

namespace Nokia.Analytics.Internal.Utilities
{
    internal static class EventUtils
    {
        /// <summary>
        /// Get the three-letter moniker of an InternalEventType. This will be included on the CSV file.
        /// </summary>
        /// <param name="type"> The InternalEventType to be translated </param>
        /// <returns> the translated three-letter moniker </returns>
        public static string GetEventTypeMoniker(InternalEventType type)
        {
            // Any enum value without a case below returns this placeholder instead of throwing.
            string monker = "???";
            switch (type)
            {
                case InternalEventType.ErrorEvent :
                    monker = "ERR";
                    break;
                case InternalEventType.ActivityEvent :
                    // The trailing space keeps this code three characters long like every other
                    // returned code.
                    monker = "UA ";
                    break;
                // Plus and minus tell session start and session stop apart under the same SS
                // prefix.
                case InternalEventType.SessionStartEvent :
                    monker = "SS+";
                    break;
                case InternalEventType.SessionStopEvent :
                    monker = "SS-";
                    break;
                case InternalEventType.SystemEventEvent :
                    monker = "SYS";
                    break;
                case InternalEventType.PrimaryDataEvent :
                    monker = "PDA";
                    break;
                // Consent opt-in and opt-out differ only in their last letter, COI versus COO.
                case InternalEventType.PrimaryDataConsentOptIn :
                    monker = "COI";
                    break;
                case InternalEventType.PrimaryDataConsentOptOut :
                    monker = "COO";
                    break;
            }
            return monker;
        }
    }
}
