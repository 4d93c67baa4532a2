namespace Nokia.Analytics.Internal.Enums
{
    /// <summary>
    /// Indicates the current status of FUE, which determines whether Analytics should be on or off (and as to why)
    /// </summary>
    internal enum PrimaryConsentStatus
    {
        /// <summary>
        /// Pre-Analytics-FUE data ( collected before Analytics
        /// can create FUE flags (i.e. pre-FP2 era non-FUE Nokia devices)
        /// </summary>
        NotApplicable = 0,
        /// <summary>
        /// Remote Client Override Logging has not been specified
        /// </summary>
        NotYetSet = 1,

        /// <summary>
        /// FUE flags have been set but the user has not opted in to analytics
        /// </summary>
        NotAccepted = 2,

        /// <summary>
        /// FUE flags have been set and the user has opted to inclued analytics
        /// </summary>
        Accepted = 3
    }
}
