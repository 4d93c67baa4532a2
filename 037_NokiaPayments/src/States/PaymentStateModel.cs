namespace Nokia.Payments.States
{
    using System;
    using System.Threading.Tasks;
    using Products;
    using Logging;

    /// <summary>
    /// Main class for controlling the payment flow.
    /// To make a payment call <see cref="Nokia.Payments.States.PaymentStateModel.ExecuteAsync(Nokia.Payments.Products.IPurchasableProduct)"/>.
    /// Internal states are transitioned between by calling the
    /// <see cref="Nokia.Payments.States.PaymentStateBase.ExecuteAsync()"/> for each state.
    /// The states themselves return the next state to transition to, and when
    /// <code>null</code> is returned terminates the loop and returns the purchased product
    /// in a non failed state, or returns a failed state.
    /// </summary>
    public sealed class PaymentStateModel : BindableBase, IPaymentStateModel
    {
        private IPaymentState _currentState;

        /// <summary>
        /// Gets or sets the state factory object used to create states to transition
        /// between.
        /// </summary>
        public IPaymentStateFactory PaymentStateFactory { private get; set; }

        /// <summary>
        /// Gets the current state of the state model.  This can be used by the UI
        /// to adjust the current page being shown.
        /// </summary>
        public IPaymentState CurrentState
        {
            get { return this._currentState; }
            private set { SetProperty(ref this._currentState, value); }
        }

        /// <summary>
        /// Executes a payment for a purchasable product object.
        /// </summary>
        /// <param name="purchase">The product that will be prepped and then purchased if
        /// payment succeeds.</param>
        /// <returns>A purchasable product object that indicates the results of the purchase.</returns>
        public async Task<IPurchasableProduct> ExecuteAsync(IPurchasableProduct purchase)
        {
            bool purchaseFail = false;
            // A null purchase throws here, before the try block, so the caller sees the exception
            // directly.
            Logger.Info(this, "Initialising purchase of product '{0}'", purchase.GetType());
            // A product that is not a PurchasableProductBase is stored as null.
            this.PaymentStateFactory.ProductForPurchase = purchase as PurchasableProductBase;
            this.CurrentState = this.PaymentStateFactory.CreateInitialState();

            try
            {
                // Each state returns its successor, and null ends the flow. The returned value is
                // assigned to CurrentState so bound UI can follow each step.
                while (this.CurrentState != null)
                {
                    Logger.Info(this, "Executing {0} payment state", this.CurrentState.Name);
                    this.CurrentState = await this.CurrentState.ExecuteAsync();
                }
            }
            catch (TaskCanceledException)
            {
                Logger.Info(this, "Payment task was canceled");
            }
            catch (Exception e)
            {
                Logger.Info(this, "Exception during ExecuteAsync loop: {0}", e);
                purchaseFail = true;
            }

            // The fail state runs once, and whatever it returns becomes CurrentState without
            // looping further.
            if (purchaseFail)
            {
                this.CurrentState = this.PaymentStateFactory.CreateFailState();
                this.CurrentState = await this.CurrentState.ExecuteAsync();
            }

            // The product is returned in every outcome; the caller reads the result from its
            // state, not from the returned value.
            return this.PaymentStateFactory.ProductForPurchase;
        }

        /// <summary>
        /// Abort the actual purchase process immediately, canceling any network requests
        /// and returning no track data.
        /// </summary>
        public void Abort()
        {
            this.PaymentStateFactory.PaymentService.ClearSession();
            if (this.CurrentState != null)
            {
                this.CurrentState.Abort();
            }
        }
    }
}
