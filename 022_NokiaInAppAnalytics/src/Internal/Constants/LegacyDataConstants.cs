namespace Nokia.InAppAnalytics.Internal.Constants
{
    /// <summary>
    /// 
    /// These constants represent the legacy 1.0.x and 1.2.x data file locations
    /// 
    /// </summary>
    internal static class LegacyDataConstants
    {

        /// <summary>
        /// The search pattern holds 18 '?' wildcards, one per character of the 18-character
        /// ANALYTICS_DATA_FILE_TIMESTAMP format. It matches "analytics-data-" + timestamp + ".dat"
        /// and nothing longer or shorter.
        /// </summary>
        public const string DATA_FILE_NAME_PREFIX = @"analytics-data-";
        public const string DATA_FILE_NAME_EXTENSION = @".dat";

        /// <summary>
        /// Data file name search pattern in the isolated storage file    
        /// </summary>
        public const string DATA_FILE_NAME_SEARCH_PATTERN = 
            LegacyDataConstants.DATA_FILE_NAME_PREFIX + 
            @"??????????????????" + 
            LegacyDataConstants.DATA_FILE_NAME_EXTENSION;
    }
}
