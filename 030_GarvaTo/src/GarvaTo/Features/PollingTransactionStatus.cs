/*
 * Polls a payment transaction's status on a timer until it leaves Pending or the timer reports a
 * timeout. It then stops and disposes the timer and raises PollingCompleted with the final status,
 * which is TimedOut for a timeout. The timeout handler is attached in the constructor, so Start
 * can be called straight away.
 */
using System;

namespace GarvaTo.Features
{
    using GarvaTo.Private.Types.Payments;

    public class PollingTransactionStatus
    {
        private readonly IPoleTimer _poleTimer;
        private readonly IMusicClient _musicClient;
        private string _transactionId;

        public event EventHandler<TransactionStatus> PollingCompleted;

        public PollingTransactionStatus(IMusicClient musicClient, IPoleTimer poleTimer)
        {
            _musicClient = musicClient;
            _poleTimer = poleTimer;
            _poleTimer.TimedOut += this.PoleTimerTimedOut;
        }

        public void Start(PaymentProviderPolling pollingDetails, string transactionId)
        {
            _transactionId = transactionId;

            // Both settings are in seconds. For example, TimeOutSecs 60 and IntervalSecs 5 poll
            // every five seconds for up to a minute.
            _poleTimer.Start(
                TimeSpan.FromSeconds(pollingDetails.TimeOutSecs),
                TimeSpan.FromSeconds(pollingDetails.IntervalSecs),
                this.PoleTransaction);
        }

        public void Stop()
        {
            _poleTimer.Stop();
            _poleTimer.Dispose();
        }

        public void Resume()
        {
            _poleTimer.Resume();
        }

        private async void PoleTransaction()
        {
            TransactionStatus status;

            try
            {
                status = (await _musicClient.PaymentTransactionStatusAsync(_transactionId)).Result;
            }
            catch (Exception ex)
            {
                // Leave the timer running so the next tick polls again or the timeout completes.
                Features.Utilities.Logging.Logger.Debug(this, "Transaction status request failed {0}", ex);
                return;
            }

            Features.Utilities.Logging.Logger.Debug(this, "Transaction status {0}", status);

            // Any status other than Pending ends polling. Pending waits for the next tick.
            if (status != TransactionStatus.Pending)
            {
                _poleTimer.Stop();
                this.OnPollingCompleted(status);
            }
        }

        private void PoleTimerTimedOut(object sender, EventArgs e)
        {
            this.OnPollingCompleted(TransactionStatus.TimedOut);
        }

        private void OnPollingCompleted(TransactionStatus status)
        {
            this.Stop();

            // Copying the handler first means an unsubscribe between the null check and the call
            // cannot lead to invoking null.
            var handler = this.PollingCompleted;

            if (handler != null)
            {
                handler(this, status);
            }
        }
    }
}
