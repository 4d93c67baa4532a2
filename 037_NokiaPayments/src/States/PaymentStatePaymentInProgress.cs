namespace Nokia.Payments.States
{
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a state where the actual purchase is being made.
    /// </summary>
    public sealed class PaymentStatePaymentInProgress : PaymentStateBase
    {
        private CreditCard _creditCard;

        /// <summary>
        /// Gets the friendly identifier for this state, mostly for debugging.
        /// </summary>
        public override string Name
        {
            get { return "PaymentStatePaymentInProgress"; }
        }

        /// <summary>
        /// Gets or sets the credit card to use for payment.
        /// </summary>
        public CreditCard CreditCard
        {
            get { return this._creditCard; }
            set { SetProperty(ref this._creditCard, value); }
        }

        /// <summary>
        /// Attempts a payment and returns the next state.
        /// </summary>
        /// <returns>The next state was transitioned to.</returns>
        /// <remarks>
        /// If the payment was sucessful, a <see cref="Nokia.Payments.States.PaymentStatePaymentSuccess"/>
        /// state will be returned.
        /// </remarks>
        public override async Task<IPaymentState> ExecuteAsync()
        {
            // AccountResponse must have been set by an earlier state; its UserId and the stored
            // product id identify the purchase.
            bool purchaseSuccess = await this.ProductForPurchase.Purchase(
                this.PaymentStateFactory,
                this.CreditCard,
                this.AccountResponse.UserId,
                this.OpeProductId);

            if (purchaseSuccess)
            {
                return this.PaymentStateFactory.Create<PaymentStatePaymentSuccess>();
            }

            PaymentStatePaymentFail failState = this.PaymentStateFactory.Create<PaymentStatePaymentFail>();
            // Error details are copied only when the product recorded a response, so the fail
            // state may carry no text.
            if (this.ProductForPurchase.PaymentResponse != null)
            {
                failState.ServiceErrorText = this.ProductForPurchase.PaymentResponse.ErrorText;
                failState.ServiceErrorTitle = this.ProductForPurchase.PaymentResponse.ErrorTitle;
            }

            return failState;
        }
    }
}
