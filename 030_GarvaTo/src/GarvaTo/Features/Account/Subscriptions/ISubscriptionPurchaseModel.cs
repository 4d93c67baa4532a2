/*
 * Buys, cancels and polls subscriptions through in-app purchase. Outcomes are reported through
 * events for a purchase, a failure, a user cancel, processing error text, no connection and a
 * territory conflict. The async calls return a bool, and SubscriptionTransactionState names the
 * transaction stages.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    public enum SubscriptionTransactionState
    {
        None,
        Processing,
        Failed,
        Complete
    }

    public interface ISubscriptionPurchaseModel
    {
        event Action InAppProductPurchased;
        event Action InAppProductPurchaseFailed;
        event Action InAppProductPurchaseUserCanceled;
        event Action<string> InAppPurchaseProcessingError;
        event Action NoInternetConnectionAvailable;
        event Action InAppPurchaseTerritoryConflict;
        void Initialise();
        Task<bool> AcquireSubscriptionAsync(Offering offering, string territory, Nokia.Music.Types.Platform platform, string mnc, string packageId = null);
        Task<bool> CancelSubscriptionAsync(Subscription subscription);
        Task<bool> PollTransactionAsync(string transactionId);
    }
}
