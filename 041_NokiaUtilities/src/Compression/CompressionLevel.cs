namespace Nokia.Utilities.Compression
{
    /// <summary>
    /// Describes how much effort deflate should use to compress the data.
    /// </summary>
    public enum CompressionLevel
    {
        /// <summary>
        /// No compression
        /// </summary>
        None = 0, // synonym for Level0

        /// <summary>
        /// None - level 0
        /// </summary>
        Level0 = 0, // synonym for None

        /// <summary>
        /// Best speed - level 1
        /// </summary>
        BestSpeed = 1, // synonym for Level1

        /// <summary>
        /// Best speed - level 1
        /// </summary>
        Level1 = 1, // synonym for BestSpeed

        /// <summary>
        /// Level 2
        /// </summary>
        Level2 = 2,

        /// <summary>
        /// Level 3
        /// </summary>
        Level3 = 3,

        /// <summary>
        /// Level 4
        /// </summary>
        Level4 = 4,

        /// <summary>
        /// Level 5
        /// </summary>
        Level5 = 5,

        /// <summary>
        /// Default compression
        /// </summary>
        Default = 6, // synonym for Level6

        /// <summary>
        /// Default compression - same as default
        /// </summary>
        Level6 = 6, // synonym for Default

        /// <summary>
        /// Level 7
        /// </summary>
        Level7 = 7,

        /// <summary>
        /// Level 8
        /// </summary>
        Level8 = 8,

        /// <summary>
        /// Best compression
        /// </summary>
        BestCompression = 9,

        /// <summary>
        /// Best compression
        /// </summary>
        Level9 = 9, // synonym for BestCompression
    }
}
