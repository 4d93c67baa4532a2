using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// Defines an NMU account and exposes methods to interact with it
    /// </summary>
    public interface ISubscription
    {
        /// <summary>
        /// The Status of the current Subscription object.
        /// </summary>
        SubscriptionStatus Status { get; }

        /// <summary>
        /// Null when no upgrade or renewal date is known.
        /// </summary>
        DateTime? UpgradeRenewalDate { get; }

        FeatureConfiguration FeatureConfiguration { get; }

        /// <summary>
        /// Derived from UpgradeRenewalDate.
        /// </summary>
        int UpgradeRenewalDaysRemaining { get; }

        bool FreeTrial { get; }

        string SubscriptionId { get; }

        /// <summary>
        /// Follows the Processing, Failed and Complete steps of a purchase; TransactionStateChanged
        /// reports each change.
        /// </summary>
        SubscriptionTransactionState TransactionState { get; }

        /// <summary>
        /// Raised when the subscription details change, as distinct from a change in transaction
        /// state.
        /// </summary>
        event Action SubscriptionChanged;

        event Action TransactionStateChanged;

        /// <summary>
        /// Initializes the current object with status information from the given userId.
        /// </summary>
        /// <param name="userId">The userId to initialize.</param>
        /// <returns>An awaitable task.</returns>
        Task InitializeSubscriptionAsync(string userId);

        /// <summary>
        /// Removes the current subscription.
        /// </summary>
        /// <param name="userId">The userId.</param>
        void RemoveSubscription(string userId);

        /// <summary>
        /// Starts an NMU trial subscription.
        /// </summary>
        /// <returns>A boolean indicating whether the trial was successfuly started.</returns>
        Task<bool> StartTrialSubscriptionAsync(string userId);

        /// <summary>
        /// Purchases the NMU subscription.
        /// </summary>
        /// <returns>A boolean indicating whether the purchase was successful.</returns>
        Task<bool> PurchaseSubscriptionAsync(string userId);

        /// <summary>
        /// Cancels the user's subscription - they will no longer have NMU.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task<bool> CancelAsync(string userId);

        /// <summary>
        /// Price of the subscription as a decimal, avoiding floating-point rounding of money.
        /// </summary>
        decimal Price { get; }
    }
}
