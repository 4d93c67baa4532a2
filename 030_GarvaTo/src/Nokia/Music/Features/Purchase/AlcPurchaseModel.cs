namespace Nokia.Music.Features.Purchase
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Private.Types.Acquire;
    using Nokia.Music.Private.Types.Config;
    using Nokia.Music.Types;

    /// <summary>
    /// Buying single tracks ("a la carte") through the store of the client's platform.
    /// </summary>
    public sealed class AlcPurchaseModel : IAlcPurchaseModel
    {
        private readonly IMusicClient _musicClient;

        private readonly ICurrentStoreConfiguration _storeConfiguration;

        private readonly ProductStoreLinkPlatform _platform;

        public AlcPurchaseModel(IMusicClient musicClient, ICurrentStoreConfiguration storeConfiguration, IClientDetails clientDetails)
        {
            this._musicClient = musicClient;
            this._storeConfiguration = storeConfiguration;
            switch (clientDetails.ClientType)
            {
                case UserEventClientType.Android:
                    this._platform = ProductStoreLinkPlatform.Android;
                    break;
                case UserEventClientType.iOS:
                    this._platform = ProductStoreLinkPlatform.Ios;
                    break;
                default:
                    this._platform = ProductStoreLinkPlatform.Windows;
                    break;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the territory offers track downloads.
        /// </summary>
        public bool AlcPurchaseAvailable
        {
            get { return this._storeConfiguration.TrackDownloadMechanism != TrackDownloadMechanism.None; }
        }

        /// <returns>The store links of the track, or null when the service gives none.</returns>
        public async Task<List<ProductStoreLink>> GetTrackLinkAsync(string productId)
        {
            var response = await this._musicClient.GetProductStoreLinksAsync(this._platform, productId);
            return response.Succeeded ? response.Result : null;
        }
    }
}
