/*
 * Holds the user's subscription list together with territory, credit and device data. The list can
 * be fetched for a user and an optional device id, or from cache, and Reset clears it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
	public interface IUserSubscriptions
	{
		string SubscriptionTerritory { get; }

		IList<Subscription> Subscriptions { get; }

		bool SubscriptionsRetrieved { get; }

		Credit Credit { get; }

		Device Device { get; }

		Task<bool> FetchUserSubscriptions(string userId, string deviceId = null);

		Task<bool> FetchUserSubscriptionsFromCacheAsync(string userId);

		void Reset();
	}
}
