/*
 * Failure state for adding a card; it adds a settable flag saying whether the payment may be
 * restarted.
 */
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    public sealed class PaymentStateAddCardFail : PaymentStateFailBase
    {
        public PaymentStateAddCardFail()
        {
        }

        public override string Name
        {
            get { return "PaymentStateAddCardFail"; }
        }

        public bool AllowPaymentRestart { get; set; }
    }
}
