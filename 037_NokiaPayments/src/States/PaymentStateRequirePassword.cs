using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// The password was not confirmed. The primary command starts the purchase again, which asks
    /// for the password again; cancel ends the flow.
    /// </summary>
    public sealed class PaymentStateRequirePassword : PaymentStateBase
    {
        public override string Name
        {
            get { return "PaymentStateRequirePassword"; }
        }

        public override async Task<IPaymentState> ExecuteAsync()
        {
            try
            {
                return await this.TaskCompletionSource.Task.ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                return null;
            }
        }

        protected override bool CanPrimaryCommand()
        {
            return true;
        }

        protected override void OnPrimaryCommand()
        {
            this.TaskCompletionSource.SetResult(this.PaymentStateFactory.Create<PaymentStateInitialise>());
        }

        protected override bool CanCancelCommand()
        {
            return true;
        }

        protected override void OnCancelCommand()
        {
            this.TaskCompletionSource.SetCanceled();
        }
    }
}
