namespace Nokia.Payments.States
{
    using System;
    using System.Threading.Tasks;
    using Music.Private.Types.Account;
    using Products;
    using Subscription = Nokia.Payments.Products.Subscription;

    /// <summary>
    /// Represents the payment state in which the user's account status and products
    /// are initialised.
    /// </summary>
    public sealed class PaymentStateInitialise : PaymentStateBase
    {
        /// <summary>
        /// Gets the friendly identifier for this state, mostly for debugging.
        /// </summary>
        public override string Name
        {
            get { return "PaymentStateInitialise"; }
        }

        /// <summary>
        /// Retrieves the payment account status for the user and kicks off payment flow
        /// when clearance is given.
        /// </summary>
        /// <returns>A state indicating the user should enter their password if the password
        /// confirmation fails, null if signing in fails, a generic failure state if a
        /// subscription cannot be set up, otherwise the state continuing the purchase of
        /// the product.</returns>
        public override async Task<IPaymentState> ExecuteAsync()
        {
            // A signed-in user only confirms the password; otherwise a full sign in is required.
            // Either way AccountResponse is stored for later states, which read its UserId.
            if (this.PaymentAccount.IsSignedIn)
            {
                this.AccountResponse = await this.PaymentAccount.ShowConfirmPassword();
                if (!this.AccountResponse.Status)
                {
                    // A failed confirmation gives the user another chance through the password
                    // state rather than ending the flow.
                    return this.PaymentStateFactory.Create<PaymentStateRequirePassword>();
                }
            }
            else
            {
                this.AccountResponse = await this.PaymentAccount.SignIn();
                if (!this.AccountResponse.Status)
                {
                    // Returning null ends the model's loop, so a failed sign in ends the purchase
                    // without a failure state.
                    return null;
                }
            }

            IPaymentState nextState = null;

            // Subscriptions are checked first; the product is assumed not to be null here, since
            // the fallback branch calls GetType on it.
            Subscription subscription = this.ProductForPurchase as Subscription;
            if (subscription != null)
            {
                bool setUpSuccess = await this.SetupSubscriptionAsync(subscription.Offering, this.AccountResponse);
                if (!setUpSuccess)
                {
                    nextState = this.PaymentStateFactory.Create<PaymentStateGenericFailure>();
                }
                else
                {
                    nextState = this.PaymentStateFactory.Create<PaymentStateCardPurchase>();
                }
            }
            else if (this.ProductForPurchase is Media)
            {
                nextState = this.PaymentStateFactory.Create<PaymentStateInitialiseMediaPurchase>();
            }
            else
            {
                // An unknown type leaves nextState null, which ends the loop as if no error had
                // happened.
                Logging.Logger.Error(this, "Unknown product type: {0}", this.ProductForPurchase.GetType());
            }

            return nextState;
        }

        /// <summary>
        /// Succeeds only when an offering is present and the service returns both a transaction id
        /// and a payment product id; the ids are stored only when both are present.
        /// </summary>
        private async Task<bool> SetupSubscriptionAsync(PremiumOffering offering, PaymentAccountResponse accountResponse)
        {
            bool success = false;
            // acquires the transaction and product Id from the music service
            // and stores them on this state
            if (offering != null)
            {
                var response = await this.MusicClientFactory.Create().AcquireSubscriptionAsync(offering.Id);

                if (response.Result != null
                    && !String.IsNullOrEmpty(response.Result.TransactionId)
                    && !String.IsNullOrEmpty(response.Result.PaymentProductId))
                {
                    this.TransactionId = response.Result.TransactionId;
                    this.OpeProductId = response.Result.PaymentProductId;
                    success = true;
                }
            }

            return success;
        }
    }
}
