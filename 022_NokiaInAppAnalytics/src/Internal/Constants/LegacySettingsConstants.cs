namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// Every key here starts with APP_SETTINGS_PREFIX, so a prefix match on "analytics-" also
    /// catches the persistent data, RID, version and shared-data keys. The RID key resolves to
    /// "analytics-data-persistent-rid".
    /// </summary>
    internal static class LegacySettingsConstants
    {
        /// <summary>
        /// Prefix for all settings that belonged to the old API (generic settings that match this prefix)
        /// </summary>
        public const string APP_SETTINGS_PREFIX = @"analytics-";

        /// <summary>
        /// Key for the persistent data in older API versions
        /// </summary>
        public const string APP_SETTINGS_PERSISTENT_DATA_KEY = @"analytics-data-persistent";

        /// <summary>
        /// Key for the persistent data RID counter from older API versions 
        /// </summary>       
        public const string APP_SETTINGS_PERSISTENT_DATA_RID =
            LegacySettingsConstants.APP_SETTINGS_PERSISTENT_DATA_KEY + @"-rid";

        /// <summary>
        /// Key for the stored version for older APIs.
        /// </summary>
        public const string APP_SETTINGS_API_VERSION = @"analytics-api-version";

        /// <summary>
        /// Legacy API version 
        /// </summary>
        public const string ONE_DOT_X_VERSION = @"1.2.1";

        /// <summary>
        /// 1.0.x API version
        /// </summary>
        public const string ONE_DOT_O_VERSION = @"1.0.1";

        /// <summary>
        /// API 1.0.1 version constant - this version had shared data
        /// 
        /// We only want to migrate this version's data into 1.3 ONCE, or it will come back to haunt us
        /// </summary>
        public const string VERSION_1_0_1_APP_SETTINGS_SHARED_DATA_KEY = @"analytics-data-shared";
    }
}
