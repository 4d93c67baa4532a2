/*
 * Implements the subscriptions offline cache as a no-op: caching and deleting do no work here, and
 * every lookup completes with a null result, so callers always see a cache miss.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    public sealed class NullUserSubscriptionsOfflineCache : IUserSubscriptionsOfflineCache
    {
        public Task TryCacheSubscriptionsAsync(string userId, SubscriptionResponse subscriptionResponse)
        {
            return TaskUtility.NoOperation();
        }

        public Task<SubscriptionResponse> GetSubscriptionsFromCacheAsync(string userId)
        {
            return Task.FromResult<SubscriptionResponse>(null);
        }

        public Task TryDestroyCacheFileAsync(string userId)
        {
            return TaskUtility.NoOperation();
        }
    }
}
