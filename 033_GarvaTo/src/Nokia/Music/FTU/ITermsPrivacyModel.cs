namespace Nokia.Music.FTU
{
    /// <summary>
    /// Interface for the terms and privacy checks.
    /// </summary>
    public interface ITermsPrivacyModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether usage data should be auto uploaded and processed.
        /// </summary>
        bool AllowUsageData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the app should use the device location.
        /// </summary>
        bool UseMyLocation { get; set; }

        /// <summary>
        /// Method to mark the Terms and Privacy agreement as accepted
        /// </summary>
        void MarkTermsAccepted();
    }
}
