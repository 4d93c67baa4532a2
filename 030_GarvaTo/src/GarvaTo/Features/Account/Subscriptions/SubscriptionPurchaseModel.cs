using System;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// Buys and cancels subscriptions through the music service. A purchase asks the service for
    /// the payment pages of the offering and hands them to the subscription broker (the host's
    /// web flow); the broker's outcome is reported through this model's events.
    /// </summary>
    public class SubscriptionPurchaseModel : ISubscriptionPurchaseModel
    {
        private readonly IMusicClient _musicClient;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly ISubscriptionBroker _subscriptionBroker;
        private bool _initialised;

        public SubscriptionPurchaseModel(IMusicClient musicClient, IDeviceDetails deviceDetails, IAnalyticsProperties analyticsProperties, ISubscriptionBroker subscriptionBroker)
        {
            _musicClient = musicClient;
            _deviceDetails = deviceDetails;
            _analyticsProperties = analyticsProperties;
            _subscriptionBroker = subscriptionBroker;
        }

        public event Action InAppProductPurchased;

        public event Action InAppProductPurchaseFailed;

        public event Action InAppProductPurchaseUserCanceled;

        public event Action<string> InAppPurchaseProcessingError;

        public event Action NoInternetConnectionAvailable;

        public event Action InAppPurchaseTerritoryConflict;

        /// <summary>
        /// Connects the broker's outcomes to this model's events; repeated calls do nothing.
        /// </summary>
        public void Initialise()
        {
            if (_initialised || _subscriptionBroker == null)
            {
                return;
            }

            _initialised = true;
            _subscriptionBroker.OnCompleted += (s, e) => Raise(InAppProductPurchased);
            _subscriptionBroker.OnCancelled += (s, e) => Raise(InAppProductPurchaseUserCanceled);
            _subscriptionBroker.OnFailed += (s, e) => Raise(InAppProductPurchaseFailed);
            _subscriptionBroker.OnConnectionFailure += (s, e) => Raise(NoInternetConnectionAvailable);
            _subscriptionBroker.OnTerritoryConflict += (s, e) => Raise(InAppPurchaseTerritoryConflict);
            _subscriptionBroker.OnError += (s, message) =>
            {
                var handler = InAppPurchaseProcessingError;
                if (handler != null)
                {
                    handler(message);
                }
            };
        }

        /// <summary>
        /// Starts the purchase of the offering; true when the broker completed it.
        /// </summary>
        public async Task<bool> AcquireSubscriptionAsync(Offering offering, string territory, Nokia.Music.Types.Platform platform, string mnc, string packageId = null)
        {
            Initialise();
            Logger.Info(this, "Acquiring offering {0}, package {1} in {2}", offering.Id, packageId, territory);
            var response = await _musicClient.AcquireSubscriptionUrlAsync(offering.Id, platform, mnc ?? _deviceDetails.Mnc);
            if (!response.Succeeded || response.Result == null || string.IsNullOrEmpty(response.Result.StartUrl))
            {
                Logger.Warning(this, "No payment pages for offering {0}: {1}", offering.Id, response.Error != null ? response.Error.Message : "empty response");
                Raise(response.Error != null && !(response.Error is ApiCallFailedException) ? NoInternetConnectionAvailable : InAppProductPurchaseFailed);
                return false;
            }

            var result = await _subscriptionBroker.SubscribeAsync(response.Result.StartUrl, response.Result.EndUrl);
            return result != null && result.Status == AuthStatus.Ok;
        }

        public async Task<bool> CancelSubscriptionAsync(Subscription subscription)
        {
            if (subscription == null)
            {
                return false;
            }

            var response = await _musicClient.CancelSubscriptionAsync(subscription.Id);
            return response.Succeeded;
        }

        /// <summary>
        /// Asks the service whether the payment transaction went through.
        /// </summary>
        public async Task<bool> PollTransactionAsync(string transactionId)
        {
            var response = await _musicClient.GetTransactionStatusAsync(transactionId);
            return response.Succeeded && response.Result;
        }

        private static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
    }
}
