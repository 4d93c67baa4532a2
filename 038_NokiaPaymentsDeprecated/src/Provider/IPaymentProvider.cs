namespace Nokia.Payments.Deprecated.Provider
{
    using Nokia.Payments.Deprecated.Subscription;

    /// <summary>
    /// This interface is implemented by classes which handle the purchase of digital products
    /// via GarvaTo server side, provided GarvaTo support the product for subscriptions.
    /// The only supported payment provider on Windows Phone 8 is Nokia Store.
    /// </summary>
    public interface IPaymentProvider
    {
        /// <summary>
        /// Occurs when the status updates during a purchase transaction
        /// </summary>
        event PaymentResponseDelegate StatusChanged;

        /// <summary>
        /// Initialises the IPaymentProvider
        /// </summary>
        void Initialise();

        /// <summary>
        /// Launch the purchase product flow.
        /// </summary>
        /// <param name="productInfo">Product information</param>
        /// <param name="subscriptionTransaction">Subscription Transaction information</param>
        void Launch(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction);
    }

    /// <summary>
    /// Implement this method type for a PaymentResponse delegate
    /// </summary>
    /// <param name="paymentResponse">Payment response object</param>
    public delegate void PaymentResponseDelegate(PaymentResponse paymentResponse);
}
