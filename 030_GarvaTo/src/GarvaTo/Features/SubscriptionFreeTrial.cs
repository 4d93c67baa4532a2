/*
 * Requests a free-trial subscription for an offering through the music client and, on success,
 * pushes the returned active features into the store configuration. An error response is logged as
 * a warning and the configuration is left untouched. In both cases the method returns the
 * response's status code, which may be null.
 */
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Account;
using System;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;

namespace GarvaTo.Features
{
    public class SubscriptionFreeTrial : ISubscriptionFreeTrial
    {
        private readonly IMusicClient _musicClient;
        private readonly IClientDetails _clientDetails;

        private readonly IChangeStoreConfiguration _changeStoreConfuration;

        public SubscriptionFreeTrial(IMusicClient apiClient, IClientDetails clientDetails, IChangeStoreConfiguration changeConfigurationStore, ISubscriptionPurchaseModel subsPurchaseModel)
        {
            _musicClient = apiClient;
            _clientDetails = clientDetails;
            _changeStoreConfuration = changeConfigurationStore;
        }

        public async Task<HttpStatusCode?> AcquireFreeTrialAsync(Offering offering)
        {
            var response = await _musicClient.AcquireSubscriptionAsync(offering.Id, _clientDetails.Platform, true);

            if (null != response.Error)
            {
                Logger.Warning(this, "Error aquiring free trial: {0}", response.Error.Message);
                return response.StatusCode;
            }

            _changeStoreConfuration.UpdateFeatureConfiguration(response.Result.ActiveFeatures);
            return response.StatusCode;
        }    
    }
}
