namespace Nokia.InAppAnalytics.Internal.Logging
{
    /// <summary>
    /// Short text tags for log categories, padded to one width so log lines stay aligned.
    /// </summary>
    internal static class LogCategoryUtils
    {
        public const int MAX_LENGTH = 10;

        public static string ToString(LogCategory category)
        {
            string tag = category.ToString().ToUpperInvariant();
            return tag.Length > MAX_LENGTH ? tag.Substring(0, MAX_LENGTH) : tag.PadRight(MAX_LENGTH);
        }
    }
}
