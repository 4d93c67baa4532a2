/*
 * Lazily creates one shared advert service from the dependencies passed to the constructor, and
 * returns that same instance to every caller of GetAdService.
 */
namespace GarvaTo.Features.Advertising
{
    using GarvaTo.Features.Account;
    using GarvaTo.Features.ClientSpecific;
    using Nokia.Music;

    public class AdvertServiceFactory : IAdvertServiceFactory
    {
        private readonly IMusicClient _apiClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAccount _account;
        private readonly IClientDetails _clientDetails;
        private readonly IDeviceLocation _deviceLocation;

        /// <summary>
        /// Null until the first GetAdService call. After that it holds the one instance returned to
        /// all callers.
        /// </summary>
        private IAdvertService _service;
        private readonly object _lock = new object();

        public AdvertServiceFactory(
            IMusicClient apiClient,
            IDeviceDetails deviceDetails,
            IAccount account,
            IClientDetails clientDetails,
            IDeviceLocation deviceLocation)
        {
            _apiClient = apiClient;
            _deviceDetails = deviceDetails;
            _account = account;
            _clientDetails = clientDetails;
            _deviceLocation = deviceLocation;
        }

        public IAdvertService GetAdService()
        {
            // The lock makes the null check and the creation a single step, so concurrent first
            // calls cannot build two services.
            lock (_lock)
            {
                if (_service == null)
                {
                    // The service is built on first use, with the client details it reads the
                    // platform from.
                    _service = new AdvertService(_apiClient, _deviceDetails, _account, _clientDetails, _deviceLocation);
                }
            }

            return _service;
        }
    }
}
