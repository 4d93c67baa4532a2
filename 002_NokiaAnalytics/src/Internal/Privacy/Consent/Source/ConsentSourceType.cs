namespace Nokia.Analytics.Internal.Privacy.Consent.Source
{
    /// <summary>
    /// Where consent state is read from. The numeric values are explicit.
    /// </summary>
    internal enum ConsentSourceType
    {
        /// <summary>
        /// Stored data that names no source
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Consent information is supplied by the application
        /// </summary>
        Application = 0,
        /// <summary>
        /// Consent information is fetched from the device
        /// </summary>
        Device = 1,
    }
}
