/*
 * Contract for starting a purchase: Process takes product info and a subscription transaction, and
 * StatusChanged is declared with the PaymentResponseDelegate signature.
 */
namespace Nokia.OPE.OpeUI
{
    using Nokia.Payments.Deprecated.Provider;
    using Nokia.Payments.Deprecated.Subscription;

    public interface IOpeUI
    {
        #region Public Events

        event PaymentResponseDelegate StatusChanged;

        #endregion

        #region Public Methods and Operators

        void Process(ProductInfo productInfo, SubscriptionTransaction subscriptionTransaction);

        #endregion
    }
}
