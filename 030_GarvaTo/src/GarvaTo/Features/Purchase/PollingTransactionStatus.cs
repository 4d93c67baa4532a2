/*
 * Polls the music service for a payment transaction's status until the status leaves Pending or
 * the timer times out. Start records the transaction id and hands the timeout, the interval and
 * the PoleTransaction callback to the timer; the constructor subscribes to the timer's TimedOut
 * event. Both endings go through OnPollingCompleted, which stops and disposes the timer before
 * notifying handlers. A timeout reports Pending.
 */
namespace GarvaTo.Features.Purchase
{
    using System;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private.Types.Payments;
    using Nokia.Music;

    public class PollingTransactionStatus
    {
        private readonly IPoleTimer _poleTimer;
        private readonly IMusicClient _musicClient;

        private string _transactionId;

        public event EventHandler<TransactionStatus> PollingCompleted;

        /// <summary>
        /// Gets or sets the <see cref="PollingStatus"/>.
        /// </summary>
        public PollingStatus Status { get; private set; }

        public PollingTransactionStatus(IMusicClient musicClient, IPoleTimer poleTimer)
        {
            _musicClient = musicClient;
            _poleTimer = poleTimer;
            _poleTimer.TimedOut += PoleTimerTimedOut;
        }

        public void Start(PaymentProviderPolling pollingDetails, string transactionId)
        {
            _transactionId = transactionId;
            Status = PollingStatus.Running;
            // The provider's second values become TimeSpans for the overall timeout and the gap
            // between polls; for example, 60 and 5 give one minute and five seconds.
            _poleTimer.Start(TimeSpan.FromSeconds(pollingDetails.TimeOutSecs),
                TimeSpan.FromSeconds(pollingDetails.IntervalSecs),
                PoleTransaction);
        }

        public void Stop()
        {
            Status = PollingStatus.NotRunning;
            _poleTimer.Stop();
            _poleTimer.Dispose();
        }

        public void Resume()
        {
            Status = PollingStatus.Running;
            _poleTimer.Resume();
        }

        /// <summary>
        /// Polls the store for the status of the current transaction.
        /// </summary>
        private async void PoleTransaction()
        {
          var  poledStatus = (await _musicClient.PaymentTransactionStatusAsync(_transactionId)).Result;
            Logger.Debug(this, "Transaction status {0}", poledStatus);
            // A Pending status leaves the timer running for the next poll. Any other status ends
            // polling and is passed to handlers.
            if (poledStatus != TransactionStatus.Pending)
            {
                _poleTimer.Stop();
                OnPollingCompleted(poledStatus);
            }
        }

        private void PoleTimerTimedOut(object sender, EventArgs e)
        {
            Status = PollingStatus.NotRunning;
            OnPollingCompleted(TransactionStatus.Pending);
        }

        private void OnPollingCompleted(TransactionStatus status)
        {
            Status = PollingStatus.NotRunning;
            Stop();

            // The delegate is copied first, so a handler that unsubscribes between the null check
            // and the call cannot cause a null invocation.
            var handler = PollingCompleted;
            if (handler != null)
            {
                handler(this, status);
            }
        }
    }
}
