using Nokia.Music.Features.Account;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Advertising
{
    using Platform = Nokia.Music.Types.Platform; // not the Nokia.Music.Features.Platform namespace
    /// <summary>
    /// Holds one lazily created AdvertService, so every caller shares its cache and its
    /// one-request-at-a-time semaphore.
    /// </summary>
    public class AdvertServiceFactory : IAdvertServiceFactory
    {
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        private readonly Platform _platform;
        private IAdvertService _service;

        /// <summary>
        /// This factory exists to provide a single instance of an ad service
        /// for anyone who needs it.
        /// 
        /// It takes the same dependencies as the AdvertService.
        /// </summary>
        public AdvertServiceFactory(
            IMusicClient apiClient,
            IDeviceDetails deviceDetails,
            IAccount account,
            Platform platform
            )
        {
            this._apiClient = apiClient;
            this._deviceDetails = deviceDetails;
            this._account = account;
            this._platform = platform;
        }

        public IAdvertService GetAdService()
        {
            // Creation is done under the lock so that two first callers cannot each build a
            // separate service.
            lock (this._lock)
            {
                if (this._service == null)
                {
                    this._service = new AdvertService(
                        this._apiClient,
                        this._deviceDetails,
                        this._account,
                        this._platform
                        );
                }
            }

            return this._service;
        }

        /// <summary>
        /// Declared below the methods but initialised when the factory is constructed, before
        /// GetAdService can run.
        /// </summary>
        private readonly object _lock = new object();
    }
}
