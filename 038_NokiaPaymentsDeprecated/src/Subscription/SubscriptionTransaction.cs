namespace Nokia.Payments.Deprecated.Subscription
{
    using System;
    using Nokia.Payments.Deprecated.Provider;

    /// <summary>
    /// Subscription transaction.
    /// </summary>
    public class SubscriptionTransaction
    {
        /// <summary>Gets or sets the product information.</summary>
        public ProductInfo ProductInfo { get; set; }

        /// <summary>Gets or sets the status.</summary>
        public TransactionStatus Status { get; set; }

        /// <summary>Gets or sets the transaction id.</summary>
        public string TransactionId { get; set; }

        /// <summary>Gets or sets the user id.</summary>
        public Guid UserId { get; set; }
    }
}
