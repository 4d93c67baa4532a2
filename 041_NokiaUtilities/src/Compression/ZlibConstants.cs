namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Collection of constants pertaining to ZLib transcoding
    /// </summary>
    [CoverageExclude]
    internal static class ZlibConstants
    {
        /// <summary>
        /// Max value for window bits
        /// </summary>
        public const int WindowBitsMax = 15; // 32K LZ77 window

        /// <summary>
        /// Default value for window bits
        /// </summary>
        public const int WindowBitsDefault = 15;

        /// <summary>
        /// Success code
        /// </summary>
        public const int Z_OK = 0;

        /// <summary>
        /// Stream end encountered code
        /// </summary>
        public const int Z_STREAM_END = 1;

        /// <summary>
        /// Dictionary required code
        /// </summary>
        public const int Z_NEED_DICT = 2;

        /// <summary>
        /// Error stream code
        /// </summary>
        public const int Z_STREAM_ERROR = -2;

        /// <summary>
        /// Data error code
        /// </summary>
        public const int Z_DATA_ERROR = -3;

        /// <summary>
        /// Buffer error code
        /// </summary>
        public const int Z_BUF_ERROR = -5;

        /// <summary>
        /// Working buffer size default
        /// </summary>
        public const int WorkingBufferSizeDefault = 16384;

        /// <summary>
        /// Working buffer size minimum
        /// </summary>
        public const int WorkingBufferSizeMin = 1024;
    }
}
