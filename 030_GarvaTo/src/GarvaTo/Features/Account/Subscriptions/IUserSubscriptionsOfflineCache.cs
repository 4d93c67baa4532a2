/*
 * Keeps a per-user offline copy of subscription responses: try to store one, read it back, or try
 * to delete the cache file.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    public interface IUserSubscriptionsOfflineCache
    {
        Task TryCacheSubscriptionsAsync(string userId, SubscriptionResponse subscriptionResponse);
        Task<SubscriptionResponse> GetSubscriptionsFromCacheAsync(string userId);
        Task TryDestroyCacheFileAsync(string userId);
    }
}
