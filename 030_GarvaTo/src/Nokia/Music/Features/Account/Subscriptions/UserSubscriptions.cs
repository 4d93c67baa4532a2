/*
 * Loads a user's subscriptions from the music API and falls back to an offline cache when the call
 * fails, then exposes the result as properties. FetchUserSubscriptions drives the flow. A good
 * response updates the properties and then, on the dispatcher's background path, either caches the
 * response or deletes the cache file when the response holds no subscriptions. Both sources share
 * Update, which filters the list to the response's territory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Account;

namespace Nokia.Music.Features.Account.Subscriptions
{
    public sealed class UserSubscriptions : IUserSubscriptions
    {
        private readonly IDispatcher _dispatcher;
        private readonly IMusicClient _apiClient;
        private readonly IUserSubscriptionsOfflineCache _offlineCache;

        public UserSubscriptions(IDispatcher dispatcher, IMusicClient apiClient, IUserSubscriptionsOfflineCache offlineCache)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            _dispatcher = dispatcher;

            if (apiClient == null)
            {
                throw new ArgumentNullException("apiClient");
            }

            _apiClient = apiClient;
            // A missing cache becomes the no-op implementation, so later calls need no null
            // checks.
            _offlineCache = offlineCache ?? new NullUserSubscriptionsOfflineCache();
            Subscriptions = new List<Subscription>();
        }

        public string SubscriptionTerritory { get; private set; }

        public bool SubscriptionsRetrieved { get; private set; }

        public IList<Subscription> Subscriptions { get; private set; }

        public Credit Credit { get; private set; }

        public Device Device { get; private set; }

        public async Task<bool> FetchUserSubscriptions(string userId, string deviceId = null)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("User Id cannot be null or empty", "userId");
            }

            // Cleared up front so the return value reflects only this call. It becomes true only
            // through SuccessfulResponseHandler, so a fallback that loads cached data still
            // returns false.
            SubscriptionsRetrieved = false;

            var response = await _apiClient.GetUserSubscriptionsAsync(deviceId);

            // A successful call with a null Result matches neither branch, so the properties keep
            // their previous values and the method returns false.
            if (response.Succeeded && response.Result != null)
            {
                SuccessfulResponseHandler(userId, response.Result);
            }
            else if (!response.Succeeded)
            {
                Logger.Warning(this, "Subscriptions service call failed");
                // When the cache also has nothing, Reset empties the list and the territory, while
                // Credit and Device keep their earlier values.
                if (!await FetchUserSubscriptionsFromCacheAsync(userId))
                {
                    Reset();
                }
            }

            return SubscriptionsRetrieved;
        }

        public async Task<bool> FetchUserSubscriptionsFromCacheAsync(string userId)
        {
            var subscriptionsFromCache = await _offlineCache.GetSubscriptionsFromCacheAsync(userId);
            if (subscriptionsFromCache != null)
            {
                // A cached response with a null list is logged as 0 subscriptions, and Update
                // replaces that null with an empty list.
                Logger.Debug(this, "Returning cached info: {0} subscriptions found", (subscriptionsFromCache.Subscriptions ?? new List<Subscription>()).Count);
                Update(subscriptionsFromCache);
                return true;
            }
            return false;
        }

        public void Reset()
        {
            Subscriptions.Clear();
            SubscriptionsRetrieved = false;
            SubscriptionTerritory = null;
        }

        private void SuccessfulResponseHandler(string userId, SubscriptionResponse response)
        {
            SubscriptionsRetrieved = true;
            Update(response);
            // The cache task is handed to the dispatcher instead of being awaited, so the caller
            // gets its result before the write or delete finishes.
            if (response.Subscriptions != null && response.Subscriptions.Any())
            {
                // If there are subscriptions, then cache them.
                // Not using Task.Run, as the we cannot await TryCacheSubscriptionsAsync (not thread-safe)
                _dispatcher.ToBackground(_offlineCache.TryCacheSubscriptionsAsync(userId, response));
            }
            else
            {
                // If there are NO subscriptions, then check if cache exists
                // and destroy it so that we don't get out-dated info from cache.
                _dispatcher.ToBackground(_offlineCache.TryDestroyCacheFileAsync(userId));
            }
        }

        private void Update(SubscriptionResponse response)
        {
            Subscriptions = response.Subscriptions ?? new List<Subscription>();
            Credit = response.Credit;
            Device = response.Device;
            SubscriptionTerritory = response.SubscriptionTerritory;

            // Keeps only subscriptions whose Territory matches, ignoring case under the current
            // culture. For example, with territory "GB" and subscriptions in "gb" and "US", only
            // the "gb" one stays. A null territory keeps the whole list.
            if (SubscriptionTerritory != null)
            {
                Subscriptions = Subscriptions.Where(sub => sub.Territory.Equals(SubscriptionTerritory, StringComparison.CurrentCultureIgnoreCase)).ToList();
            }
        }
    }
}
