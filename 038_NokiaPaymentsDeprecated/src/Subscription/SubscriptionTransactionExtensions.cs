namespace Nokia.Payments.Deprecated.Subscription
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Some SubscriptionTransaction extension methods.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Retrieves a subscription transaction from a specified collection of Subscription Transactions
        /// for the given user and product pair.
        /// </summary>
        /// <param name="subscriptionTransactions">The subscription transactions.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="productId">The product id.</param>
        /// <returns>Subscription transaction object,
        /// or a null if a subscription transaction cannot be found.</returns>
        public static SubscriptionTransaction GetSubscription(
            this IList<SubscriptionTransaction> subscriptionTransactions, Guid userId,
            string productId)
        {
            // This returns the first match only. Every transaction must have a non-null
            // ProductInfo, or the lambda throws.
            return subscriptionTransactions.FirstOrDefault(x => x.UserId == userId && x.ProductInfo.Id == productId);
        }

        /// <summary>
        /// Retrieves a subscription transaction from a specified collection of Subscription Transactions
        /// for the given user and payment product pair.
        /// </summary>
        /// <param name="subscriptionTransactions">The subscription transactions.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="paymentProductId">The payment product id.</param>
        /// <returns>Subscription transaction object,
        /// or a null if a subscription transaction cannot be found.</returns>
        public static SubscriptionTransaction GetSubscriptionByPaymentId(this IList<SubscriptionTransaction> subscriptionTransactions, Guid userId, string paymentProductId)
        {
            // Transactions whose PaymentProductId has not yet been set by an Accepted response are
            // never matched here, except by a null id.
            return subscriptionTransactions.FirstOrDefault(x => x.UserId == userId && x.ProductInfo.PaymentProductId == paymentProductId);
        }
    }

    /// <summary>Transaction status extensions class.</summary>
    public static class TransactionStatusExtensions
    {
        /// <summary>Transaction in progression predicate.</summary>
        /// <param name="transactionStatus">The transaction status.</param>
        /// <returns><c>True</c> if it's in progression.</returns>
        public static bool IsInProgressState(this TransactionStatus transactionStatus)
        {
            // PollingFailed counts as in progress because the payment went through and only
            // confirmation is still pending.
            switch (transactionStatus)
            {
                case TransactionStatus.Initiated:
                case TransactionStatus.PaymentInitiated:
                case TransactionStatus.PaymentComplete:
                case TransactionStatus.PollingFailed:
                    return true;
            }

            return false;
        }

        /// <summary>Transaction in polling predicate.</summary>
        /// <param name="transactionStatus">The transaction status.</param>
        /// <returns><c>True</c> if it's in polling.</returns>
        public static bool IsPollingState(this TransactionStatus transactionStatus)
        {
            // These are the same two states in which Process resumes polling instead of acquiring
            // again.
            return transactionStatus == TransactionStatus.PaymentComplete || transactionStatus == TransactionStatus.PollingFailed;
        }
    }
}
