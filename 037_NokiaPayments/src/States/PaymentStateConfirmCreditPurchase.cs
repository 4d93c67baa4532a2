/*
 * Waits for the user to confirm or cancel a credit purchase. ExecuteAsync suspends until the
 * primary command supplies a payment-in-progress state, cancel cancels the wait, or Abort
 * completes it with null.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    public sealed class PaymentStateConfirmCreditPurchase : PaymentStateCreditBase
    {
        public override string Name
        {
            get { return "PaymentStateConfirmCreditPurchase"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            try
            {
                // Awaiting a cancelled task throws TaskCanceledException, which becomes a null
                // next state.
                await this.TaskCompletionSource.Task;
            }
            catch (TaskCanceledException)
            {
                if (this.TaskCompletionSource.Task.IsCanceled)
                {
                    return null;
                }
            }

            return this.TaskCompletionSource.Task.Result;
        }

        protected override void OnPrimaryCommand()
        {
            PaymentStatePaymentInProgress paymentInProgressState = this.PaymentStateFactory.Create<PaymentStatePaymentInProgress>();
            this.TaskCompletionSource.SetResult(paymentInProgressState);
        }

        protected override bool CanPrimaryCommand()
        {
            return true;
        }

        protected override void OnCancelCommand()
        {
            this.TaskCompletionSource.SetCanceled();
        }

        protected override bool CanCancelCommand()
        {
            return true;
        }
    }
}
