namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// This class is used to pass the value of Email and Mobile marketing needed
    /// during registration.
    /// </summary>
    internal class MarketingData
    {
        /// <summary>
        /// To identify email marketing
        /// </summary>
        internal bool Email { get; set; }
        /// <summary>
        /// To identify Sms marketing
        /// </summary>
        internal bool Mobile { get; set; }
    }
}
