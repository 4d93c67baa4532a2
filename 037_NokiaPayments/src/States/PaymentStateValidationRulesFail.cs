namespace Nokia.Payments.States
{
    /// <summary>
    /// Generic failed state, you can present information about why the transaction failed.
    /// You can decided if you can retry the process or if you should cancel it.
    /// </summary>
    public sealed class PaymentStateValidationRulesFail
        : PaymentStateFailBase
    {
        public override string Name
        {
            get { return "PaymentStateValidationRulesFail"; }
        }

        /// <summary>
        /// When false the restart command is disabled, so the user can only cancel.
        /// </summary>
        public bool AllowPaymentRestart { get; set; }

        protected override bool CanPrimaryCommand()
        {
            // Cancel stays enabled through the base class.
            return AllowPaymentRestart;
        }
    }
}
