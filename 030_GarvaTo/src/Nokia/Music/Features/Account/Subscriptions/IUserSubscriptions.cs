/*
 * The user's subscriptions for a territory, together with credit and device details. They can be
 * fetched from the service, optionally for a device id, or from an offline cache; both fetches
 * return a success bool. Reset returns the object to its empty state.
 */
using Nokia.Music.Private.Types.Account;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Subscriptions
{
    public interface IUserSubscriptions
    {
        string SubscriptionTerritory { get; }

        IList<Subscription> Subscriptions { get; }

        bool SubscriptionsRetrieved { get; }

        /// <summary>
        /// Gets free trial credit information for the current user.
        /// </summary>
        Credit Credit { get; }

        Device Device { get; }

        Task<bool> FetchUserSubscriptions(string userId, string deviceId = null);

        Task<bool> FetchUserSubscriptionsFromCacheAsync(string userId);

        void Reset();
    }
}
