namespace Nokia.Analytics
{
    /// <summary>
    /// This enum defines the Analytics Consent Statuses
    /// </summary>
    public enum AnalyticsConsentStatus
    {
        /// <summary>
        /// default value before consent has been calculated.
        /// A very short period at application lauch
        /// </summary>
        NotYetSet = 1,

        /// <summary>
        /// Data not sent and storage disabled
        /// </summary>
        OptedOut = 2,
        
        /// <summary>
        /// Data is sent and processed
        /// </summary>
        OptedIn = 3
    }
}
