/*
 * Shows the premium offerings from the purchase model and runs a subscribe command for a chosen
 * offering. The command asks the purchase model for a subscription URL pair, using the current
 * region, the Windows Phone platform and the device's network code. It then hands the start and
 * end URLs to the subscription broker.
 */
namespace GarvaTo.ViewModels.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using GarvaTo.Commands;
    using GarvaTo.Features.Account.Authentication;
    using GarvaTo.Features.Account.Subscriptions;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Music.Types;

    /// <summary>
    /// The upsell view model.
    /// </summary>
    public class UpsellViewModel : BaseViewModel
    {
        private ISubscriptionPurchaseModel _subscriptionPurchaseModel;
        private ISubscriptionBroker _subscriptionBroker;

        IAsyncMusicCommand<PremiumOffering> _subscribeCommand;

        /// <summary>
        /// Initializes a new instance of the UpsellViewModel class.
        /// </summary>
        /// <param name="subscriptionPurchaseModel">
        /// The subscription Purchase Model.
        /// </param>
        /// <param name="subscriptionBroker">
        /// The subscription broker.
        /// </param>
        public UpsellViewModel(
            ISubscriptionPurchaseModel subscriptionPurchaseModel, 
            ISubscriptionBroker subscriptionBroker)
        {
            _subscriptionPurchaseModel = subscriptionPurchaseModel;
            _subscriptionBroker = subscriptionBroker;
        }

        /// <summary>
        /// Gets all subscription offerings available to the user.
        /// </summary>
        public IEnumerable<PremiumOffering> PremiumOfferings
        {
            get 
            {
                // Reads straight through to the purchase model on each get, so this view model
                // keeps no copy of the list.
                return _subscriptionPurchaseModel.PremiumOfferings;
            }
        }
        
        public IAsyncMusicCommand<PremiumOffering> SubscribeCommand
        {
            get
            {
                // Builds the command on first access and returns the same instance afterwards.
                _subscribeCommand = _subscribeCommand ?? new AsyncCommand<PremiumOffering>(DoSubscribeCommandAsync, null, true);
                return _subscribeCommand;
            }
        }

        private async Task DoSubscribeCommandAsync(PremiumOffering arg)
        {
            // The region code is lowercased, so a current region of "US" is sent as "us".
            AcquireSubscriptionUrl acquireSubscriptionUrl = 
                await _subscriptionPurchaseModel.AcquireSubscriptionUrlAsync
                (
                    arg,
                    RegionInfo.CurrentRegion.TwoLetterISORegionName.ToLowerInvariant(),
                    Platform.WindowsPhone,
                    DeviceDetails.Mnc
                );

            // A null result skips the broker call, so no subscription flow starts and nothing is
            // reported to the caller.
            if (acquireSubscriptionUrl != null)
            {
                await _subscriptionBroker.SubscribeAsync
                (
                    acquireSubscriptionUrl.StartUrl,
                    acquireSubscriptionUrl.EndUrl
                );
            }
        }
    }
}
