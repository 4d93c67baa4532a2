namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// The type of compression to apply
    /// </summary>
    internal enum DeflateFlavor
    {
        /// <summary>
        /// Do not attempt to compress
        /// </summary>
        Store,

        /// <summary>
        /// Compress fast
        /// </summary>
        Fast,

        /// <summary>
        /// Compress slow
        /// </summary>
        Slow,
    }
}
