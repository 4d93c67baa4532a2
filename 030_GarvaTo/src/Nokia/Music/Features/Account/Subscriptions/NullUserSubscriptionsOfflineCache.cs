/*
 * Provides an offline subscription cache that stores nothing: writes and deletes complete at once,
 * and reads return the default value, which UserSubscriptions treats as no cached data.
 * UserSubscriptions uses it when no cache is supplied.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace Nokia.Music.Features.Account.Subscriptions
{
    /// <summary>
    /// Null implementation of user subscriptions cache.
    /// </summary>
    public sealed class NullUserSubscriptionsOfflineCache : IUserSubscriptionsOfflineCache
    {
        public Task TryCacheSubscriptionsAsync(string userId, SubscriptionResponse subscriptionResponse)
        {
            return TaskUtility.NoOperation();
        }

        public Task<SubscriptionResponse> GetSubscriptionsFromCacheAsync(string userId)
        {
            return Task.FromResult(default(SubscriptionResponse));
        }

        public Task TryDestroyCacheFileAsync(string userId)
        {
            return TaskUtility.NoOperation();
        }
    }
}
