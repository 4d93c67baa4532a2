namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Common type of flush to perform on compression operations
    /// </summary>
    [CoverageExclude]
    internal enum FlushType
    {
        /// <summary>
        /// No flushing
        /// </summary>
        None = 0,

        /// <summary>
        /// Partial flush
        /// </summary>
        Partial,

        /// <summary>
        /// Sync flush
        /// </summary>
        Sync,

        /// <summary>
        /// Full flush
        /// </summary>
        Full,

        /// <summary>
        /// Finish flush
        /// </summary>
        Finish,
    }
}
