/*
 * Adds a settable credit balance to the shared payment-state base.
 */
namespace Nokia.Payments.States
{
    public abstract class PaymentStateCreditBase : PaymentStateBase
    {
        public double CreditBalance { get; set; }
    }
}
