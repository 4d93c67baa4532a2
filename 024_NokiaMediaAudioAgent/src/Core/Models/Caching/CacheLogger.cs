namespace Nokia.Media.AudioAgent.Core.Models.Caching
{
    using System.Diagnostics;

    /// <summary>
    /// This is CacheLogger class.
    /// </summary>
    [CoverageExclude]
    public static class CacheLogger
    {
        /// <summary>
        /// Write the format args with the supplied parameters.
        /// </summary>
        /// <param name="cacheItem">The cache item.</param>
        /// <param name="format">The format.</param>
        /// <param name="args">The args.</param>
        [Conditional("LOGGING_ENABLED")]
        [Conditional("DEBUG")]
        public static void WriteLine(CacheItemBase cacheItem, string format, params object[] args)
        {
        }
    }
}
