using System;
using System.Threading.Tasks;
using Nokia.Payments.Logging;

namespace Nokia.Payments.States
{
    /// <summary>
    /// PaymentStateCompleteTransaction marks the transaction as completed on the server
    /// </summary>
    public class PaymentStateCompleteTransaction
        : PaymentStateBase
    {
        /// <summary>
        /// Gives at most five status checks, with a 500 ms wait after each failed check.
        /// </summary>
        internal const int MaxCompleteTransactionRetryCount = 5;

        public override string Name
        {
            get { return "PaymentStateCompleteTransaction"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            var completed = await CompleteTransactionAsync().ConfigureAwait(false);

            if (!completed)
            {
                return PaymentStateFactory.Create<PaymentStateTransactionFailed>();
            }
            
            // Null ends the workflow after a completed transaction.
            return null;
        }

        /// <summary>
        /// Attempt to retry a number of times in the background if the transaction fails to complete first time.
        /// </summary>
        private async Task<bool> CompleteTransactionAsync()
        {
            var completed = false;
            // Exceptions from the status call are not caught here, so one failing call stops all
            // remaining retries.
            for (var i = 0; i < MaxCompleteTransactionRetryCount; i++)
            {
                completed = await CompleteTransactionAsyncCore().ConfigureAwait(false);

                if (completed)
                {
                    break;
                }
                
                Logger.Debug(this, "Transaction not yet completed, waiting to retry...");

                // wait about half a second before retrying..
                await Task.Delay(500).ConfigureAwait(false);
            }
            
            return completed;
        }
        
        private async Task<bool> CompleteTransactionAsyncCore()
        {
            // check the transaction status on the server
            var response = await MusicClientFactory.Create().GetTransactionStatusAsync(TransactionId)
                                                   .ConfigureAwait(false);

            // 204 = transaction not complete yet.
            return response.Result;
        }
    }
}
