namespace Nokia.Payments.States
{
    /// <summary>
    /// Represents a failed transaction (attempt to pay and complete the purchase)
    /// </summary>
    public sealed class PaymentStateTransactionFailed
        : PaymentStateFailBase
    {
        /// <summary>
        /// Uses the base restart and cancel behaviour unchanged.
        /// </summary>
        public override string Name
        {
            get { return "PaymentStateTransactionFailed"; }
        }
    }
}
