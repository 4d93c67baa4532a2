namespace Nokia.Payments.Deprecated.Subscription
{
    /// <summary>
    /// Interface for a SubscriptionPolling implementation.
    /// </summary>
    public interface ISubscriptionPolling
    {
        /// <summary>
        /// Signals when the polling has finished.
        /// </summary>
        event SubscriptionTransactionDelegate PollingFinished;

        /// <summary>
        /// Starts polling.
        /// </summary>
        void StartPolling();

        /// <summary>
        /// Starts polling.
        /// </summary>
        /// <param name="pollingTimeoutMinutes">The polling timeout minutes.</param>
        /// <param name="pollingIntervalSeconds">The polling interval seconds.</param>
        void StartPolling(int pollingTimeoutMinutes, int pollingIntervalSeconds);
    }
}
