/*
 * Lazily builds one AdCache from the injected dependencies and returns that same instance on every
 * GetCache call. All callers therefore share one advert list and one refill semaphore.
 */
namespace Nokia.Music.Features.Advertising
{
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music.Types;

    public class AdCacheFactory : IAdCacheFactory
    {
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        private readonly ISerialiser _serialiser;
        private readonly Platform _platform;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Set on the first GetCache call and never replaced afterwards.
        /// </summary>
        private IAdCache _cache;
        private readonly object _lock = new object();

        public AdCacheFactory(IMusicClient apiClient, IDeviceDetails deviceDetails, IAccount account, ISerialiser serialiser, Platform platform, IDispatcher dispatcher)
        {
            _apiClient = apiClient;
            _deviceDetails = deviceDetails;
            _account = account;
            _serialiser = serialiser;
            _platform = platform;
            _dispatcher = dispatcher;
        }

        public IAdCache GetCache()
        {
            // The lock makes the null check and the creation one step. Two threads calling
            // GetCache for the first time cannot build two caches with separate lists.
            lock (_lock)
            {
                if (_cache == null)
                {
                    _cache = new AdCache(_apiClient, _deviceDetails, _account, _platform, _dispatcher);
                }

                return _cache;
            }
        }
    }
}
