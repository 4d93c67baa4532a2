/*
 * Legacy application-settings keys and version strings. Every key begins with APP_SETTINGS_PREFIX.
 */
namespace Nokia.Analytics.Internal.Constants
{
    internal static class LegacySettingsConstants
    {
        internal const string APP_SETTINGS_PREFIX = "analytics-";
        internal const string APP_SETTINGS_PERSISTENT_DATA_KEY = "analytics-data-persistent";
        /// <summary>
        /// Extends the persistent data key with -rid, so a prefix search for that key also finds
        /// this one.
        /// </summary>
        internal const string APP_SETTINGS_PERSISTENT_DATA_RID = "analytics-data-persistent-rid";
        internal const string APP_SETTINGS_API_VERSION = "analytics-api-version";
        internal const string ONE_DOT_X_VERSION = "1.2.1";
        internal const string ONE_DOT_O_VERSION = "1.0.1";
        internal const string VERSION_1_0_1_APP_SETTINGS_SHARED_DATA_KEY = "analytics-data-shared";
    }
}
