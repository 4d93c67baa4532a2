namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Event names and key prefixes. Each prefix is the one before it with one segment appended, so
    /// they need to change together.
    /// </summary>
    static class ScreenAndEventConstants
    {
        #region public identifiers

        /// <summary>
        /// Common prefix for all keys.
        /// </summary>
        internal const string PREFIX_AAC = "aac.";

        /// <summary>
        /// Common prefix for all identifier keys.
        /// </summary>
        internal const string PREFIX_IDENTIFIER = "aac.identifier.";

        /// <summary>
        /// Common prefix for all privacy keys.
        /// </summary>
        internal const string PREFIX_PRIVACY = "aac.privacy.";

        /// <summary>
        /// Common prefix for all consent keys.
        /// </summary>
        internal const string PREFIX_PRIVACY_CONSENT = "aac.privacy.consent.";

        /// <summary>
        /// Common prefix for all user id keys.
        /// </summary>
        internal const string PREFIX_USER = "aac.identifier.user.";

        /// <summary>
        /// Common prefix for all nokia account user id keys.
        /// </summary>
        internal const string PREFIX_NOKIA_ACCOUNT = "aac.identifier.user.noa.";

        /// <summary>
        /// Common prefix for all session keys.
        /// </summary>
        internal const string PREFIX_SESSION = "aac.session.";

        /// <summary>
        /// Common prefix for all incomplete session keys.
        /// </summary>
        internal const string PREFIX_SESSION_INCOMPLETE = "aac.session.incomplete.";

        /// <summary>
        /// Event representing a FTU consent change
        /// </summary>
        internal const string PRIVACY_CONSENT_FTU = "aac.privacy.consent.ftu";

        /// <summary>
        /// Event representing a consent change
        /// </summary>
        internal const string PRIVACY_CONSENT_CHANGE = "aac.privacy.consent.change";

        /// <summary>
        /// Event representing a nokia account change
        /// </summary>
        internal const string NOKIA_ACCOUNT_CHANGE = "aac.identifier.user.noa.changed";

        /// <summary>
        /// Event representing PRIVACY_CONSENT_OPT_IN for client
        /// </summary>
        internal const string PRIVACY_CONSENT_OPT_IN = "aac.privacy.consent.optIn";
        
        /// <summary>
        /// Event representing PRIVACY_CONSENT_OPT_OUT for client
        /// </summary>
        internal const string PRIVACY_CONSENT_OPT_OUT = "aac.privacy.consent.optOut";

        #endregion

        #region defaults

        /// <summary>
        /// Event representing the start of a session.
        /// </summary>
        internal const string SESSION_START = "sessionStart";

        /// <summary>
        /// Event representing the end of a session.
        /// </summary>
        internal const string SESSION_STOP = "appClose";

        /// <summary>
        /// Event representing the app being suspended.
        /// </summary>
        internal const string SESSION_INCOMPLETE_BACKGROUND = "aac.session.incomplete.background";

        /// <summary>
        /// Event representing the app being resumed from a suspended state.
        /// </summary>
        internal const string SESSION_INCOMPLETE_FOREGROUND = "aac.session.incomplete.foreground";

        /// <summary>
        /// Name of the primary usage event within a session.
        /// </summary>
        internal const string SESSION_PRIMARY_USAGE = "primaryUsage";
        #endregion

        #region deprecated defaults for internal use

        /// <summary>
        /// Older activation event names that are still used internally.
        /// </summary>
        internal const string APPLICATION_DEACTIVATE =              "appDeactivated";
        internal const string APPLICATION_ACTIVATE =                "appActivated";
        #endregion

        /// <summary>
        /// Placed in the version field whenever the library version cannot be read.
        /// </summary>
        internal const string NAC_UNABLE_TO_RETRIEVE_NAC_VERSION = "UNABLE_TO_RETRIEVE";
    }
}
