/*
 * Per-user offline store of subscription responses: try to save one, read one back, or try to
 * delete that user's cache file.
 */
using Nokia.Music.Private.Types.Account;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Subscriptions
{
    public interface IUserSubscriptionsOfflineCache
    {
        Task TryCacheSubscriptionsAsync(string userId, SubscriptionResponse subscriptionResponse);

        Task<SubscriptionResponse> GetSubscriptionsFromCacheAsync(string userId);

        Task TryDestroyCacheFileAsync(string userId);
    }
}
