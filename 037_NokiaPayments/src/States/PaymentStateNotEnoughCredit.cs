using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Shows information about not having enough credit balance, offers options to continue by adding a card or cancelling the transaction.
    /// </summary>
    public sealed class PaymentStateNotEnoughCredit
        : PaymentStateCreditBase
    {
        public override string Name
        {
            get { return "PaymentStateNotEnoughCredit"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            // wait for the user to cancel or proceed to card purchase.
            //
            // there are two paths out of this state:
            // 1. the user cancels
            // 2. user chooses to purchase the item by card, proceed to the next state

            try
            {
                // Waits until the primary or cancel command completes the task.
                await TaskCompletionSource.Task.ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                // Only a cancelled task ends the flow with null. Other outcomes fall through to
                // Result.
                if (TaskCompletionSource.Task.IsCanceled)
                {
                    // user has cancelled this transaction, we're done
                    return null;
                }
            }

            // After the primary command this is the card purchase state set in OnPrimaryCommand.
            return TaskCompletionSource.Task.Result;
        }

        protected override void OnPrimaryCommand()
        {
            var cardState = PaymentStateFactory.Create<PaymentStateCardPurchase>();
            // SetResult throws if the task is already completed, so only the first command on this
            // state takes effect.
            TaskCompletionSource.SetResult(cardState);
        }

        protected override bool CanPrimaryCommand()
        {
            return true;
        }

        protected override void OnCancelCommand()
        {
            TaskCompletionSource.SetCanceled();
        }

        protected override bool CanCancelCommand()
        {
            return true;
        }
    }
}
