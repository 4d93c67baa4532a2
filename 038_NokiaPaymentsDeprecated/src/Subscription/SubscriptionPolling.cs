namespace Nokia.Payments.Deprecated.Subscription
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Music;
    using Nokia.Music.Private;

    /// <summary>
    /// Polling class
    /// </summary>
    public class SubscriptionPolling : ISubscriptionPolling, IDisposable
    {
        /// <summary>
        /// Music client.
        /// </summary>
        private readonly IMusicClient _musicClient;

        /// <summary>
        /// Subscription transaction.
        /// </summary>
        private readonly SubscriptionTransaction _subscriptionTransaction;

        /// <summary>
        /// Polling interval in seconds.
        /// </summary>
        private int _pollingIntervalSeconds;

        /// <summary>
        /// Polling timeout in minutes.
        /// </summary>
        private int _pollingTimeoutMinutes;

        /// <summary>
        /// Timestamp for polling.
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// Timer for polling.
        /// </summary>
        private readonly Timer _timer;

        /// <summary>
        /// Polling finished.
        /// </summary>
        public event SubscriptionTransactionDelegate PollingFinished;

        /// <summary>Initializes a new instance of the <see cref="SubscriptionPolling" /> class.</summary>
        /// <param name="musicClientFactory">The music client factory.</param>
        /// <param name="subscriptionTransaction">The subscription transaction.</param>
        /// <param name="pollingTimeoutMinutes">The polling timeout minutes.</param>
        /// <param name="pollingIntervalSeconds">The polling interval seconds.</param>
        public SubscriptionPolling(IMusicClientFactory musicClientFactory, SubscriptionTransaction subscriptionTransaction, int pollingTimeoutMinutes, int pollingIntervalSeconds)
        {
            _musicClient = musicClientFactory.Create();
            _subscriptionTransaction = subscriptionTransaction;
            _pollingTimeoutMinutes = pollingTimeoutMinutes;
            _pollingIntervalSeconds = pollingIntervalSeconds;
            // This constructor gives no due time, so the callback never fires until Poll calls
            // Change.
            _timer = new Timer(GetTransactionStatus);
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            _timer.Dispose();
        }

        /// <summary>
        /// Starts polling.
        /// </summary>
        public void StartPolling()
        {
            _startTime = DateTime.Now;
            Poll();
        }

        /// <summary>
        /// Starts polling.
        /// </summary>
        /// <param name="pollingTimeoutMinutes">The polling timeout minutes.</param>
        /// <param name="pollingIntervalSeconds">The polling interval seconds.</param>
        public void StartPolling(int pollingTimeoutMinutes, int pollingIntervalSeconds)
        {
            _pollingTimeoutMinutes = pollingTimeoutMinutes;
            _pollingIntervalSeconds = pollingIntervalSeconds;
            StartPolling();
        }

        /// <summary>
        /// Callback for the polling timer.
        /// </summary>
        /// <param name="state">User state.</param>
        private void GetTransactionStatus(object state)
        {
            // The status check runs as a detached task, so the timer callback returns at once and
            // any exception stays inside the discarded task.
            Task.Run(() => GetTransactionStatusAsync().ConfigureAwait(false));
        }

        /// <summary>
        /// Takes the control of a subscription transaction.
        /// </summary>
        /// <returns>A task object.</returns>
        private async Task GetTransactionStatusAsync()
        {
            var response = await _musicClient.GetTransactionStatusAsync(_subscriptionTransaction.TransactionId);
            GetTransactionStatusCompleted(response);
        }

        /// <summary>
        /// Handles the GetTransactionStatusCompleted event.
        /// </summary>
        /// <param name="response">Get transaction status response.</param>
        private void GetTransactionStatusCompleted(Response<bool> response)
        {
            // Only one request is ever outstanding, because the next one is scheduled from here
            // after the previous response has been handled.
            if (response.Succeeded)
            {
                // A false result means the purchase is not confirmed yet. Polling goes on until
                // the timeout, and Status is left unchanged.
                if (!response.Result)
                {
                    // The timeout runs from _startTime, not from the last poll. With the defaults
                    // of 60 minutes and 5 seconds, that allows roughly 720 checks.
                    if (DateTime.Now > _startTime.AddMinutes(_pollingTimeoutMinutes))
                    {
                        StopPolling();
                    }
                    else
                    {
                        Poll();
                    }
                }
                else
                {
                    _subscriptionTransaction.Status = TransactionStatus.Completed;
                    StopPolling();
                }
            }
            else
            {
                // A failed request ends polling at once, with no retry. The transaction is kept as
                // PollingFailed so that Process can resume it later.
                _subscriptionTransaction.Status = TransactionStatus.PollingFailed;
                StopPolling();
            }
        }

        /// <summary>
        /// Polls using a background thread.
        /// </summary>
        private void Poll()
        {
            // A period of 0 makes the timer one-shot, so each poll must re-arm it. The interval is
            // in milliseconds here, so 5 seconds becomes 5000.
            _timer.Change(_pollingIntervalSeconds*1000, 0);
        }

        /// <summary>
        /// Stops polling.
        /// </summary>
        private void StopPolling()
        {
            // The timer is disposed here, so this instance cannot poll again. A new poller comes
            // from the provider for each attempt.
            _timer.Dispose();

            if (PollingFinished != null)
            {
                // This runs on a thread-pool thread, not the UI thread, and handlers receive the
                // same transaction object whose Status was just set.
                PollingFinished(_subscriptionTransaction);
            }
        }
    }
}
