namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Flavours of ZLIB streams
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        /// <summary>
        /// ZLIB flavour
        /// </summary>
        ZLIB = 1950,

        /// <summary>
        /// Deflate flavour
        /// </summary>
        DEFLATE = 1951,

        /// <summary>
        /// GZIP flavour
        /// </summary>
        GZIP = 1952
    }
}
