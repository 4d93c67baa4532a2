namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Describes the state of a compress operation
    /// </summary>
    internal enum BlockState
    {
        /// <summary>
        /// Compression fills are required
        /// </summary>
        NeedMore = 0, // the deflate data requires more space in the output buffer

        /// <summary>
        /// Compression block processed fine
        /// </summary>
        BlockDone, // The variant of deflate used (store, fast, etc) has said that it's time for a new block

        /// <summary>
        /// Compression finish started
        /// </summary>
        FinishStarted, // deflate stream should be ending, but isn't complete.

        /// <summary>
        /// Compression finished successfully
        /// </summary>
        FinishDone, // The deflate stream is complete.
    }
}
