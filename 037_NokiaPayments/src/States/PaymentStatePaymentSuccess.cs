using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// The payment went through. A purchase that opened a transaction on the music service (a
    /// subscription) goes on to complete it there; any other purchase is done.
    /// </summary>
    public sealed class PaymentStatePaymentSuccess : PaymentStateBase
    {
        public override string Name
        {
            get { return "PaymentStatePaymentSuccess"; }
        }

        public override Task<IPaymentState> ExecuteAsync()
        {
            IPaymentState next = string.IsNullOrEmpty(this.TransactionId)
                ? null
                : this.PaymentStateFactory.Create<PaymentStateCompleteTransaction>();
            return Task.FromResult(next);
        }
    }
}
