namespace Nokia.Media.MusicClient.Models.Subscription
{
    using System;
    using System.Threading.Tasks;
    using Music.Features.Account.Subscriptions;
    using Music.Private.Serialisation;
    using Music.Private.Types.Account;
    using Utilities.Logging;

    /// <summary>
    /// Implements cached subscriptions writing and reading.
    /// </summary>
    public class UserSubscriptionsOfflineCache : IUserSubscriptionsOfflineCache
    {
        // Type Fields
        private const string CacheFilenameFormat = "{0}.subscription";
        
        private readonly ISerialiser serialiser;

        /// <summary>
        /// Initializes a new instance of the UserSubscriptionsOfflineCache class.
        /// </summary>
        /// <param name="serialiser">The serializer to be used.</param>
        public UserSubscriptionsOfflineCache(ISerialiser serialiser)
        {
            this.serialiser = serialiser;
        }

        /// <summary>
        /// Gets user subscriptions from the cache.
        /// If no cache found, null returned.
        /// </summary>
        public async Task<SubscriptionResponse> GetSubscriptionsFromCacheAsync(string userId)
        {
            // One cache file per user, named from the user id alone, so "abc" maps to
            // "abc.subscription".
            var cacheFilename = string.Format(
                                            CacheFilenameFormat,
                                            userId);
            // Any exception from the load is logged and treated as a cache miss.
            try
            {
                return await serialiser.LoadAsync<SubscriptionResponse>(cacheFilename);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Exception when deserialising cached subscriptions from {0}: {1}", cacheFilename, ex);
            }

            // Reached only after a failed load, because a successful load returns above. The
            // unreadable file is removed so later reads do not fail on it again. The delete
            // swallows its own exceptions, so the caller still gets null.
            await TryDestroyCacheFileAsync(userId);

            return null;
        }

        /// <summary>
        /// Attempts to save current user subscriptions to the cache for the specific user.
        /// </summary>
        /// <param name="userId">User identification value.</param>
        /// <param name="subscriptionResponse">Subscriptions object to serialize.</param>
        public async Task TryCacheSubscriptionsAsync(string userId, SubscriptionResponse subscriptionResponse)
        {
            var cacheFilename = string.Format(
                                            CacheFilenameFormat,
                                            userId);
            // Save failures are logged and swallowed. The caller is never told whether the cache
            // was written.
            try
            {
                await serialiser.SaveAsync(cacheFilename, subscriptionResponse);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Exception when serialising cached subscriptions to {0}: {1}", cacheFilename, ex);
            }
        }

        /// <summary>
        /// Attempts to destroy user subscriptions cache file.
        /// </summary>
        /// <param name="userId">User identification value.</param>
        public async Task TryDestroyCacheFileAsync(string userId)
        {
            var cacheFilename = string.Format(
                                    CacheFilenameFormat,
                                    userId);

            // Deletion is best effort: failures are only logged, so this method does not throw
            // from the delete.
            try
            {
                await serialiser.DeleteAsync(cacheFilename, false);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Exception when deleting cached subscriptions from {0}: {1}", cacheFilename, ex);
            }
        }
    }
}
