namespace Nokia.Payments.Deprecated.Subscription
{
    using Nokia.Music.Private;

    /// <summary>
    /// Implementation for subscription polling providers.
    /// </summary>
    public class SubscriptionPollingProvider : ISubscriptionPollingProvider
    {
        private readonly IMusicClientFactory _musicClientFactory;

        /// <summary>Initializes a new instance of the
        /// <see cref="SubscriptionPollingProvider" /> class.</summary>
        /// <param name="musicClientFactory">The music client factory.</param>
        public SubscriptionPollingProvider(IMusicClientFactory musicClientFactory)
        {
            _musicClientFactory = musicClientFactory;
            // The defaults are a 60-minute timeout and a 5-second interval. They can be changed
            // through the properties before Create.
            PollingTimeoutMinutes = 60;
            PollingIntervalSeconds = 5;
        }

        /// <summary>
        /// Gets or sets the polling interval in seconds.
        /// </summary>
        /// <value>The polling interval seconds.</value>
        public int PollingIntervalSeconds { get; set; }

        /// <summary>
        /// Gets or sets the polling timeout in minutes.
        /// </summary>
        /// <value>The polling timeout minutes.</value>
        public int PollingTimeoutMinutes { get; set; }

        /// <summary>
        /// Creates a polling provider with the specified transaction.
        /// </summary>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        /// <returns>A polling provider.</returns>
        public ISubscriptionPolling Create(SubscriptionTransaction subscriptionTransaction)
        {
            // The current timeout and interval are copied into each new poller. Changing the
            // properties later affects only pollers created afterwards.
            return new SubscriptionPolling(_musicClientFactory, subscriptionTransaction, PollingTimeoutMinutes, PollingIntervalSeconds);
        }
    }
}
