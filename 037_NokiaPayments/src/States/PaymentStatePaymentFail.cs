namespace Nokia.Payments.States
{
    /// <summary>
    /// This class was created to represent the state where the user having filled
    /// out all relveant settings, has attempted to make a purchase but the payment
    /// has failed. This is a final state for the payment library.
    /// </summary>
    public sealed class PaymentStatePaymentFail : PaymentStateFailBase
    {
        /// <summary>
        /// Gets the name of the State
        /// </summary>
        public override string Name
        {
            // Being a final state, it relies on its base class for behaviour and only supplies its
            // name.
            get { return "PaymentStatePaymentFail"; }
        }

    }
}
