namespace Nokia.Payments.Deprecated.Subscription
{
    using System;
    using Nokia.Payments.Deprecated.Provider;

    /// <summary>
    /// Handles the orchestration of a subscription product purchase.
    /// </summary>
    public interface ISubscriptionProcessor
    {
        /// <summary>
        /// Occurs when a transaction status has been changed.
        /// </summary>
        event SubscriptionTransactionDelegate StatusChanged;

        /// <summary>
        /// Gets the state of the transaction for the provided user id and product id.
        /// </summary>
        /// <param name="userId">The user's id.</param>
        /// <param name="offeringId">The product's id.</param>
        /// <returns>The transaction status.</returns>
        TransactionStatus GetStateForUser(Guid userId, string offeringId);

        /// <summary>
        /// Processes the purchase of a subscription product.
        /// </summary>
        /// <param name="userId">The user's id.</param>
        /// <param name="productInfo">The product info.</param>
        void Process(Guid userId, ProductInfo productInfo);

        /// <summary>
        /// Removes the transaction.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="offeringId">The offering id.</param>
        void RemoveTransaction(Guid userId, string offeringId);
    }
}
