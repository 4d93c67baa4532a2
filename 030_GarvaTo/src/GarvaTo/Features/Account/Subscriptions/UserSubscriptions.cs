/*
 * Fetches the user's subscriptions from the music API, falls back to an offline cache when the
 * call fails, and keeps the result in public properties filtered to the response's territory. A
 * successful live response is also written to the cache, or the cache file is deleted when it
 * holds no subscriptions, with that work handed to the dispatcher in the background.
 * FetchUserSubscriptions is the entry point; the cache fallback and Reset are also callable
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Account;
using Nokia.Music;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// Manages the locally stored User's subscription details
    /// </summary>
    public sealed class UserSubscriptions : IUserSubscriptions
    {
        private readonly IDispatcher _dispatcher;
        private readonly IMusicClient _apiClient;
        /// <summary>
        /// A null cache argument is replaced by a null-object cache, so the rest of the class never
        /// checks this field for null.
        /// </summary>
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
            _offlineCache = offlineCache ?? new NullUserSubscriptionsOfflineCache();
            Subscriptions = new List<Subscription>();
        }

        #region IUserSubscriptions Implementation

        /// <summary>
        /// Stores a string representing the territory we use to filter the subscriptions
        /// </summary>
        public string SubscriptionTerritory { get; private set; }
        /// <summary>
        /// Whether subs have been retrieved
        /// </summary>
        public bool SubscriptionsRetrieved { get; private set; }
        /// <summary>
        /// List of Subscriptions
        /// </summary>
        public IList<Subscription> Subscriptions { get; private set; }
        /// <summary>
        /// A Credit entity, containing amount and availability period
        /// </summary>
        public Credit Credit { get; private set; }
        /// <summary>
        /// The subscription device entitlements
        /// </summary>
        public Device Device { get; private set; }
        /// <summary>
        /// Asynchronous request to get the user's subscriptions
        /// </summary>
        public async Task<bool> FetchUserSubscriptions(string userId, string deviceId = null)
        {
            if (String.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("User Id cannot be null or empty", "userId");
            }
            // Cleared first so the result reports only this call; a successful live response is
            // the only path that sets it true.
            SubscriptionsRetrieved = false;
            var getSubscriptionResponse = await _apiClient.GetUserSubscriptionsAsync(deviceId: deviceId);
            // A succeeded call with a null result matches neither branch: the previous data is
            // kept and the method returns false.
            if (getSubscriptionResponse.Succeeded && getSubscriptionResponse.Result != null)
            {
                SuccessfulResponseHandler(userId, getSubscriptionResponse.Result);
            }
            else if (!getSubscriptionResponse.Succeeded)
            {
                Logger.Warning(this, "Subscriptions service call failed");
                // A cache hit fills Subscriptions, Credit, Device and territory but leaves
                // SubscriptionsRetrieved false; only a cache miss resets the data.
                if (!await FetchUserSubscriptionsFromCacheAsync(userId))
                {
                    Reset();
                }
            }
            return SubscriptionsRetrieved;
        }

        /// <summary>
        /// Asynchronously check for cached subscriptions when the service call fails
        /// </summary>
        public async Task<bool> FetchUserSubscriptionsFromCacheAsync(string userId)
        {
            // The cache is looked up by user id, which is why FetchUserSubscriptions requires a
            // non-empty one.
            var cachedResponse = await _offlineCache.GetSubscriptionsFromCacheAsync(userId);
            if (cachedResponse != null)
            {
                Logger.Debug(this, "Returning cached info: {0} subscriptions found", cachedResponse.Subscriptions == null ? 0 : cachedResponse.Subscriptions.Count);
                Update(cachedResponse);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the local subscriptions to their defaults.
        /// </summary>
        public void Reset()
        {
            // Credit and Device are left as they were.
            Subscriptions.Clear();
            SubscriptionsRetrieved = false;
            SubscriptionTerritory = null;
        }

        #endregion

        #region Handlers & Helpers

        private void SuccessfulResponseHandler(string userId, SubscriptionResponse response)
        {
            SubscriptionsRetrieved = true;
            Update(response);
            if (response.Subscriptions != null && response.Subscriptions.Any())
            {
                // The cached copy is the response as received, before the territory filter in
                // Update; its list is not altered by the filter because filtering builds a new
                // list.
                _dispatcher.ToBackground(_offlineCache.TryCacheSubscriptionsAsync(userId, response));
            }
            else
            {
                // An empty or null subscription list deletes any cached file, so a later offline
                // fallback cannot restore subscriptions that no longer exist.
                _dispatcher.ToBackground(_offlineCache.TryDestroyCacheFileAsync(userId));
            }
        }

        private void Update(SubscriptionResponse response)
        {
            // A null list becomes empty so consumers can enumerate without a null check.
            Subscriptions = response.Subscriptions ?? new List<Subscription>();
            Credit = response.Credit;
            Device = response.Device;
            SubscriptionTerritory = response.SubscriptionTerritory;

            if (SubscriptionTerritory != null)
            {
                // Case-insensitive match: with territory "GB", subscriptions in "gb" and "US"
                // leave only the "gb" one. A null territory keeps the unfiltered list.
                Subscriptions = Subscriptions.Where(sub => sub.Territory.Equals(SubscriptionTerritory, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        #endregion
    }
}
