/*
 * Contract for a single subscription: its status, renewal date and days remaining, feature
 * configuration, trial flag, id, price and purchase transaction state. Events fire when the
 * subscription or the transaction state changes. Each operation (initialise, remove, start a
 * trial, purchase, cancel) takes the user id, and the async operations other than initialise
 * report success as a bool.
 */
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Subscriptions
{
    public interface ISubscription
    {
        SubscriptionStatus Status { get; }

        DateTime? UpgradeRenewalDate { get; }

        FeatureConfiguration FeatureConfiguration { get; }

        int UpgradeRenewalDaysRemaining { get; }

        bool FreeTrial { get; }

        string SubscriptionId { get; }

        SubscriptionTransactionState TransactionState { get; }

        event Action SubscriptionChanged;

        event Action TransactionStateChanged;

        Task InitializeSubscriptionAsync(string userId);

        void RemoveSubscription(string userId);

        Task<bool> StartTrialSubscriptionAsync(string userId);

        Task<bool> PurchaseSubscriptionAsync(string userId);

        Task<bool> CancelAsync(string userId);

        decimal Price { get; }
    }
}
