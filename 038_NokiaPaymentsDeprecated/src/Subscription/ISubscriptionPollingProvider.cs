namespace Nokia.Payments.Deprecated.Subscription
{
    /// <summary>
    /// Interface for subscription polling providers.
    /// </summary>
    public interface ISubscriptionPollingProvider
    {
        /// <summary>
        /// Gets or sets the polling interval in seconds.
        /// </summary>
        /// <value>
        /// The polling interval secons.
        /// </value>
        int PollingIntervalSeconds { get; set; }

        /// <summary>
        /// Gets or sets the polling timeout in minutes.
        /// </summary>
        /// <value>
        /// The polling timeout minutes.
        /// </value>
        int PollingTimeoutMinutes { get; set; }

        /// <summary>
        /// Creates a polling provider with the specified transaction.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        /// <returns>A polling provider.</returns>
        ISubscriptionPolling Create(SubscriptionTransaction subscriptionTransaction);
    }
}
