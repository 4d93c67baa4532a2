/*
 * Declares the NMU subscription state that account code reads, such as activation, expiry and days
 * remaining, next to the members that change it: UpdateStatus, the two Parse methods, Reset and
 * the SubscriptionParsed event.
 */
using System;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Private.Types.Account;

namespace Nokia.Music.Features.Account
{
    public interface INmuSettings
    {
        bool Activated { get; }
        bool HasNmuOnAnyDevice { get; }
        bool HasSubscriptionExpired { get; }
        bool HasSubscriptionEndDate { get; }
        /// <summary>
        /// Nullable, so a subscription without an end date has no value here.
        /// </summary>
        DateTime? SubscriptionEndDate { get; }
        int DaysRemainingOnSubscription { get; }
        void UpdateStatus(Cwm latestNmuState, DateTime time);
        void SetDismissedNmuExpiryWarningKey(string id);
        bool ContainsDismissedNmuExpiryWarningKey();
        void ParseSubscription(Subscription subscription);
        void Reset();
        void ParseSubscriptions(IUserSubscriptions subscriptions);
        event Action SubscriptionParsed;
    }
}
