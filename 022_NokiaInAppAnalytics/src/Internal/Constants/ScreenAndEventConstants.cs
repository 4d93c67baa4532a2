namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// These values are the names that go out as events, and several differ from their constant
    /// names (SESSION_STOP is "appClose"). API_UPGRADED_EVENT_FORMAT with "1.0.1" and "1.2.1" gives
    /// "upgrade_from_1.0.1_to_1.2.1".
    /// </summary>
    internal static class ScreenAndEventConstants
    {
        /// <summary>
        /// Event name for opt IN
        /// </summary>
        public const string OPT_IN = @"optIn";

        /// <summary>
        /// Event name for opt out
        /// </summary>
        public const string OPT_OUT = @"optOut";

        /// <summary>
        /// Event name for session start
        /// </summary>
        public const string SESSION_START = @"sessionStart";

        /// <summary>
        /// Event name for session ended; normal shutdown
        /// </summary>
        public const string SESSION_STOP = @"appClose";
        
        /// <summary>
        /// Event name for session ended; hard fault
        /// </summary>
        public const string SESSION_DEACTIVATED = @"deactivatedSession";

        /// <summary>
        /// Event name for session not closed normally
        /// </summary>
        public const string SESSION_UNFINISHED = @"unfinishedSession";

        /// <summary>
        /// Primary usage duration
        /// </summary>
        public const string SESSION_PRIMARY_USAGE = @"primaryUsage";

        /// <summary>
        /// Event name for app deactivated
        /// </summary>
        public const string APPLICATION_DEACTIVATE = @"appDeactivated";

        /// <summary>
        /// Event name for app activated
        /// </summary>
        public const string APPLICATION_ACTIVATE = @"appActivated";

        /// <summary>
        /// Weird event name for apiUpdateDetected.  Note that the old API (<= 1.0.1) had a name of the version constant missing in our generic version
        /// property.
        /// </summary>
        public const string API_UPGRADED_SCREEN = @"apiUpgraded";

        /// <summary>
        /// Weird event name for apiUpdateDetected.  In this case, this event format is <= 1.0.1 specific
        /// </summary>
        public const string API_UPGRADED_EVENT_FORMAT = @"upgrade_from_{0}_to_{1}";

        public const string NAC_UNABLE_TO_RETRIEVE_NAC_VERSION = @"UNABLE_TO_RETRIEVE";
    }
}
