namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for data migration
    /// </summary>
    internal static class DataMigrationConstants
    {
        #region Properties, public

        /// <summary>
        /// Client key placeholder used for data that was migrated from an older storage format.
        /// </summary>
        internal const string MIGRATED_CLIENT_KEY = "<MIGRATED_CLIENT_KEY>";

        #endregion
    }
}
