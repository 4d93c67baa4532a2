namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// Constants that assist our data migration
    /// </summary>
    internal static class DataMigrationConstants
    {
        /// <summary>
        /// Since the old API has no client version - we default to this tag. We use a
        /// weird tag so that it doesn't conflict with a legitimate clientKey that a
        /// caller might use
        /// </summary>

        public const string MIGRATED_CLIENT_KEY = "<MIGRATED_CLIENT_KEY>";
    }
}
