using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using Nokia.Music.Private.Types.Acquire;
using Nokia.Music.Private.Types.Config;
using Nokia.Music;

namespace GarvaTo.Features.Purchase
{
    public class AlcPurchaseModel : IAlcPurchaseModel
    {
        private readonly IMusicClient _musicClient;
        private readonly ProductStoreLinkPlatform _platform;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private ISetSubscriptions _subscriptions;

		public AlcPurchaseModel(IMusicClient musicClient, ICurrentStoreConfiguration storeConfiguration, IClientDetails clientDetails, ISetSubscriptions subscriptions)
        {
            _musicClient = musicClient;

#if WINDOWS_PHONE
			// Don't Resharper this. Platform is cross compiled
			if (clientDetails.ClientType == Nokia.Music.Types.UserEventClientType.WindowsMarketplace)
				_platform = ProductStoreLinkPlatform.WindowsMarketplace;
	#if DEPLOYMENT						
			if (clientDetails.ClientType == Nokia.Music.Types.UserEventClientType.WindowsMarketplaceTest)
				_platform = ProductStoreLinkPlatform.WindowsMarketplace;
	#else
			if (clientDetails.ClientType == Nokia.Music.Types.UserEventClientType.WindowsMarketplaceTest)
				_platform = ProductStoreLinkPlatform.WindowsMarketplaceTest;
	#endif
#endif

#if ANDROID
			if (clientDetails.ClientType == Nokia.Music.Types.UserEventClientType.Android)
				_platform = ProductStoreLinkPlatform.Android;

            if (clientDetails.ClientType == Nokia.Music.Types.UserEventClientType.AmazonMp3)
				_platform = ProductStoreLinkPlatform.Amazon;
#endif

            _subscriptions = subscriptions;
            _storeConfiguration = storeConfiguration;
        }

        public bool AlcPurchaseAvailable
        {
			get
			{
				return _storeConfiguration.TrackDownloadMechanism == TrackDownloadMechanism.Store && !_subscriptions.OfferingAvailable;
			}
        }

        public async Task<List<ProductStoreLink>> GetTrackLinkAsync(string productId)
        {
            var response = await _musicClient.GetProductStoreLinksAsync(_platform, productId);

            return response.Succeeded ? response.Result : null;
        }
    }
}
