namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Indicates the strategy to be used when performing compression.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy
        /// </summary>
        Default = 0,

        /// <summary>
        /// Use the filtered strategy
        /// </summary>
        Filtered = 1,

        /// <summary>
        /// Use a Huffman-only compression strategy
        /// </summary>
        HuffmanOnly = 2
    }
}
