/*
 * Result of an in-app purchase: status, product id, product and transaction receipts, and
 * subscription expiry date.
 */
using System;

namespace GarvaTo.Features.Purchase
{
    public interface IInAppPurchaseResponse
    {
        InAppPurchaseStatus Status { get; }
        string ProductIdentifier { get; }
        string ProductReceipt { get; }
        string TransactionReceipt { get; }
        DateTime SubscriptionExpirationDate { get; }
    }
}
