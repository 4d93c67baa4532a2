using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Home;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Strings;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Features.Environment;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// Buys subscriptions and free trials for the user and brings the app up to date afterwards
    /// (user configuration, home screen); tells the user once when a free trial has ended.
    /// </summary>
    public class SubscriptionManager : ISubscriptionManager
    {
        private readonly ISubscriptionPurchaseModel _purchaseModel;
        private readonly ISubscriptionFreeTrial _freeTrial;
        private readonly IClientDetails _clientDetails;
        private readonly IClientSettings _clientSettings;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IUserConfig _userConfig;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IAccount _account;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IHomescreenModel _homescreenModel;
        private readonly IPaymentProviders _paymentProviders;

        public SubscriptionManager(ISubscriptions subscriptions, ISubscriptionPurchaseModel purchaseModel, ISubscriptionFreeTrial freeTrial,
            IClientDetails clientDetails, IClientSettings clientSettings, IDeviceDetails deviceDetails, IUserConfig userConfig,
            IMessageBoxDisplayer messageBoxDisplayer, IAccount account, IApplicationSettings applicationSettings,
            IHomescreenModel homescreenModel, IPaymentProviders paymentProviders)
        {
            Subscriptions = subscriptions;
            _purchaseModel = purchaseModel;
            _freeTrial = freeTrial;
            _clientDetails = clientDetails;
            _clientSettings = clientSettings;
            _deviceDetails = deviceDetails;
            _userConfig = userConfig;
            _messageBoxDisplayer = messageBoxDisplayer;
            _account = account;
            _applicationSettings = applicationSettings;
            _homescreenModel = homescreenModel;
            _paymentProviders = paymentProviders;
        }

        public ISubscriptions Subscriptions { get; private set; }

        /// <summary>
        /// The package bought with an offering: its only (first) package.
        /// </summary>
        public static Package GetPackageForOffering(OfferingWrapper offering)
        {
            return offering != null && offering.Details != null && offering.Details.Packages != null
                ? offering.Details.Packages.FirstOrDefault()
                : null;
        }

        /// <summary>
        /// The analytics target id of a purchase: offering id, package id (empty for a free trial)
        /// and whether it is a free trial, joined by '|'.
        /// </summary>
        public static string CompileTargetId(string offeringId, string packageId, bool isFreeTrial)
        {
            return string.Join("|", offeringId ?? string.Empty, packageId ?? string.Empty, isFreeTrial ? "trial" : "paid");
        }

        public async Task AcquirePaidSubscription(OfferingWrapper offering)
        {
            Package package = GetPackageForOffering(offering);
            if (package == null)
            {
                Logger.Warning(this, "Offering {0} has no package to buy", offering != null && offering.Details != null ? offering.Details.Id : null);
                return;
            }

            // The territory is left to the service, which reads it from the user's token.
            bool bought = await _purchaseModel.AcquireSubscriptionAsync(offering.Details, null, _clientDetails.Platform, _deviceDetails.Mnc, package.Id);
            if (bought)
            {
                await RefreshAfterPurchaseAsync();
            }
        }

        public async Task AcquireFreeTrial(OfferingWrapper offering)
        {
            if (offering == null || offering.Details == null)
            {
                return;
            }

            HttpStatusCode? status = await _freeTrial.AcquireFreeTrialAsync(offering.Details);
            if (status.HasValue && (int)status.Value >= 200 && (int)status.Value < 300)
            {
                await RefreshAfterPurchaseAsync();
                _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
                {
                    MessageTitle = Translation.C_SubDialogTrialWelcomeHeading,
                    MessageBody = new[] { Translation.C_SubDialogTrialWelcomeBody },
                });
            }
        }

        /// <summary>
        /// Shows the trial-ended dialog once per expired trial offering.
        /// </summary>
        public void NotifyIfFreeTrialHasExpired()
        {
            Offering expired = Subscriptions.ExpiredFreeTrial;
            if (expired == null || _applicationSettings.AcknowledgedExpiredTrial == expired.Id)
            {
                return;
            }

            _applicationSettings.AcknowledgedExpiredTrial = expired.Id;
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_SubDialogTrialEndedHeading,
                MessageBody = new[] { Translation.C_SubDialogTrialEndedBody },
            });
        }

        private async Task RefreshAfterPurchaseAsync()
        {
            // The purchase changes the user's features and subscriptions, so both are read again.
            await _userConfig.LoadConfigAsync(true);
            await _homescreenModel.RefreshAsync();
        }
    }
}
