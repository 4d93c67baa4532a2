namespace Nokia.Payments.States
{
    /// <summary>
    /// A general failure state.
    /// </summary>
    public sealed class PaymentStateGenericFailure : PaymentStateFailBase
    {
        /// <summary>
        /// Gets the friendly identifier for this state, mostly for debugging.
        /// </summary>
        public override string Name
        {
            // Returned by initialisation when a subscription cannot be acquired.
            get { return "PaymentStateGenericFailure"; }
        }
    }
}
