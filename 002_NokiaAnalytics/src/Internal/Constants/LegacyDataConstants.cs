/*
 * Name parts and search pattern for legacy data files. The pattern is the prefix, then a fixed run
 * of single-character wildcards, then the extension.
 */
namespace Nokia.Analytics.Internal.Constants
{
    internal static class LegacyDataConstants
    {
        internal const string DATA_FILE_NAME_PREFIX = "analytics-data-";
        internal const string DATA_FILE_NAME_EXTENSION = ".dat";
        internal const string DATA_FILE_NAME_SEARCH_PATTERN = "analytics-data-??????????????????.dat";
    }
}
