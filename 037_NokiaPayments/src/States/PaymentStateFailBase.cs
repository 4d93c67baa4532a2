using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// A generic failed state, you can present information to the user about why the transaction failed.
    /// The primary command will restart and cancel the workflow.
    /// </summary>
    public abstract class PaymentStateFailBase
        : PaymentStateBase
    {
        public string ServiceErrorTitle { get; set; }

        public string ServiceErrorText { get; set; }

        protected override bool CanPrimaryCommand()
        {
            return true;
        }

        protected override void OnPrimaryCommand()
        {
            // The null result is only a signal to go on. ExecuteAsync ignores it and restarts the
            // purchase.
            TaskCompletionSource.SetResult(null);
        }

        protected override bool CanCancelCommand()
        {
            return true;
        }

        protected override void OnCancelCommand()
        {
            TaskCompletionSource.SetCanceled();
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            try
            {
                // Blocks until the user picks restart or cancel.
                await TaskCompletionSource.Task.ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                // canceled means we dont progress to the next state and just exit and cancel this transaction
                return null;
            }

            // re-start the purchase
            return PaymentStateFactory.Create<PaymentStateInitialise>();
        }
    }
}
