namespace Nokia.Analytics.Internal.Enums
{
    /// <summary>
    /// Type of custom parameter, as set by the Client application
    /// </summary>
    internal enum CustomParameterType
    {
        /// <summary>
        /// Custom parameter key set by the application
        /// </summary>
        Client = 0,
        /// <summary>
        /// Custom parameter key set internally by the Analytics API for standard event parameters
        /// </summary>
        Internal = 1,
    }
}
