/*
 * Plain data holder for the outcome of an in-app purchase: status, product and transaction
 * receipts, provider transaction id and subscription expiry date.
 */
using System;

namespace GarvaTo.Features.Purchase
{
    public class InAppPurchaseResponse : IInAppPurchaseResponse
    {
        public InAppPurchaseStatus Status { get; set; }
        public string ProductIdentifier { get; set; }
        public string ProductReceipt { get; set; }
        public string TransactionReceipt { get; set; }
        public DateTime SubscriptionExpirationDate { get; set; }
        public string ProviderTransactionId { get; set; }
    }
}
