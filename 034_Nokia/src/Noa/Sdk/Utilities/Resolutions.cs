namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Contains helper constants for device resolutions
    /// </summary>
    static class Resolutions
    {
        /// <summary>
        /// These strings are compared against a resolution name, so they have to match it exactly,
        /// including the prefix.
        /// </summary>
        internal const string WVGA = "Apollo_WVGA";
        internal const string WXGA = "Apollo_WXGA";
        internal const string HD720p = "Apollo_720P";
        internal const string FullHD = "FullHD";
    }
}
