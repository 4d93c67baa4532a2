namespace GarvaTo.Features.Upsell
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using GarvaTo.Features.Account.Subscriptions;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Player;
    using GarvaTo.Features.Purchase;
    using GarvaTo.Features.Types.Dialog;
    using GarvaTo.Features.UserHistory.Schema;
    using Nokia.Music.Private.Types.Account;
    using GarvaTo.Strings;
    using NavigationSubPage = GarvaTo.Features.UserHistory.Schema.NavigationSubPage;

    /// <summary>
    /// Delayed upsell messages based off the account state.
    /// </summary>
    public class UpsellService : IUpsellService
    {
        /// <summary>
        /// Subscription manager.
        /// </summary>
        private readonly ISubscriptionManager _subscriptionManager;

        /// <summary>
        /// Subscription redirect service.
        /// </summary>
        private readonly ISubscriptionRedirectService _subscriptionRedirectService;

        /// <summary>
        /// Simple Message Box Displayer.
        /// </summary>
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;

        /// <summary>
        /// Configuration file.
        /// </summary>
        private readonly ICurrentStoreConfiguration _config;

        /// <summary>
        /// Device details.
        /// </summary>
        private readonly IDeviceDetails _deviceDetails;

        /// <summary>
        /// Available payment types.
        /// </summary>
        private readonly IPaymentProviders _paymentProviders;

        /// <summary>
        /// Gets the available subscriptions.
        /// </summary>
        /// <value>
        /// The <see cref="GarvaTo.Features.Account.Subscriptions.ISubscriptions"/> instance.
        /// </value>
        private ISubscriptions Subscriptions => _subscriptionManager.Subscriptions;

        /// <summary>
        /// Gets the active subscription.
        /// </summary>
        /// <value>
        /// The <see cref="GarvaTo.Private.Types.Account.Subscription"/> instance.
        /// </value>
        public Nokia.Music.Private.Types.Account.Subscription ActiveSubscription
        {
            get { return Subscriptions.ActiveSubscription; }
        }

        /// <summary>
        /// Constructs a new instance of the UpsellService class.
        /// </summary>
        /// <param name="subscriptionManager"><see cref="ISubscriptionManager" /> instance</param>
        /// <param name="messageBoxDisplayer"><see cref="IMessageBoxDisplayer"/> instance</param>
        /// <param name="config"><see cref="ICurrentStoreConfiguration"/> instance</param>
        /// <param name="deviceDetails"><see cref="IDeviceDetails"/> instance</param>
        /// <param name="paymentProviders"><see cref="IPaymentProviders"/> instance</param>
        /// <param name="subscriptionRedirectService"><see cref="ISubscriptionRedirectService"/> instance</param>
        public UpsellService(ISubscriptionManager subscriptionManager, IMessageBoxDisplayer messageBoxDisplayer, ICurrentStoreConfiguration config, IDeviceDetails deviceDetails, IPaymentProviders paymentProviders, ISubscriptionRedirectService subscriptionRedirectService)
        {
            _subscriptionManager = subscriptionManager;
            _messageBoxDisplayer = messageBoxDisplayer;
            _config = config;
            _deviceDetails = deviceDetails;
            _paymentProviders = paymentProviders;
            _subscriptionRedirectService = subscriptionRedirectService;
        }

        /// <summary>
        /// Displays the skip upsell if applicable.
        /// </summary>
        /// <param name="playerDetails"></param>
        public void ShowSkipsUpsellIfApplicable(IPlayerDetails playerDetails)
        {
            // The negative action and any offering are not used here; only the default dialogs are
            // shown.
            ShowDefaultSkipDialog(playerDetails);
        }

        /// <summary>
        /// Displays the offline upsell if applicable.
        /// </summary>
        /// <param name="positiveAction">The action to take when 'positive' is pressed.</param>
        /// <param name="negativeAction">The action to take when 'negative' is pressed (default case merge into positiveAction as we could be already subclassed). </param>
        public void ShowOfflineUpsellIfApplicable(Action positiveAction, Action negativeAction)
        {
            // negativeAction is ignored, so only positiveAction runs when the dialog is dismissed.
            ShowDefaultOffineLimitDialog(positiveAction);
        }

        /// <summary>
        /// Displays the Advertising upsell if applicable.
        /// </summary>
        public void ShowAdvertisingUpsellIfApplicable()
        {
            ShowDefaultWhyAdvertisingDialog();
        }

        /// <summary>
        /// Displays the OnDemand 'Play Tracks' upsell if applicable.
        /// </summary>
        public void ShowOnDemandPlayTracksUpsellIfApplicable()
        {
            // defer to the Unlocked version.
            return;
        }

        /// <summary>
        /// No-op implementation of displaying a message that you need premium to save mixes and take them offline.
        /// </summary>
        public void ShowOnDemandTakeOfflineUpsellIfApplicable()
        {
            // defer to the Unlocked version.
            return;
        }

        /// <summary>
        /// No-op implementation of displaying a message that you need premium to save playlists.
        /// </summary>
        public void ShowOnDemandPlaylistUpsellIfApplicable()
        {
            // defer to Unlocked version.
            return;
        }

        /// <summary>
        /// Acquire a subscription based on its offering data.
        /// </summary>
        /// <param name="offering"></param>
        /// <returns></returns>
        private async Task AcquireSubscription(OfferingWrapper offering)
        {
            // An offering without packages cannot be bought, so nothing happens and no error is
            // raised.
            if (offering.Details == null || offering.Details.Packages == null || offering.Details.Packages.Count == 0)
            {
                return;
            }

            // A free trial takes precedence over any number of packages.
            if (offering.IsFreeTrialAvailable)
            {
                await _subscriptionManager.AcquireFreeTrial(offering);
            }
            else if (offering.Details.Packages.Count > 1)
            {
                if (offering.DisplaySupportedOperators)
                {
                    _subscriptionRedirectService.ShowSubscriptionsViewModel();
                }
                else
                {
                    _subscriptionRedirectService.ShowSubscriptionPackagesViewModel(offering);
                }
            }
            else
            {
                // Exactly one package is left here, so it is bought directly.
                await _subscriptionManager.AcquirePaidSubscription(offering);
            }
        }

        /// <summary>
        /// Get an upsell offering in case skips dialog should be shown.
        /// </summary>
        /// <returns></returns>
        private OfferingWrapper GetUpsellOfferingForSkips()
        {
            return null;
        }

        /// <summary>
        /// Get an upsell offering in case offline mixes dialog should be shown.
        /// </summary>
        /// <returns>Upsell that should be shown or null if no offerings are configured for upsell.</returns>
        private OfferingWrapper GetUpsellOfferingForOfflineMixes()
        {
            return null;
        }

        /// <summary>
        /// Gets an upsell offering in case Advertising dialog should be shown.
        /// </summary>
        /// <returns>Upsell that should be shown or null if no offerings are configured for upsell.</returns>
        private OfferingWrapper GetUpsellOfferingForAdvertising()
        {
            return null;
        }

        private OfferingWrapper GetUpsellOfferingForOnDemandTracks()
        {
            return null;
        }

        /// <summary>
        /// Always false, because the offering lookup returns null.
        /// </summary>
        public bool ShowUpsellForOnDemandTracks()
        {
            return GetUpsellOfferingForOnDemandTracks() != null;
        }

        private Package GetUpsellPackageForOffering(OfferingWrapper offering)
        {
            // Assumes Details is non-null; only a null offering or null package list yields null.
            // An empty list throws on index 0.
            return (offering == null || offering.Details.Packages == null) ? null : offering.Details.Packages[0];
        }

        /// <summary>
        /// Displays the Default "skip" upsell dialog.
        /// </summary>
        /// <param name="playerDetails"></param>
        private void ShowDefaultSkipDialog(IPlayerDetails playerDetails)
        {
            // The body shows the skip count taken from the player, not from the configuration.
            MessageBoxInfo messageBoxInfo = new MessageBoxInfo
            {
                MessageTitle = Translation.C_SkipLimitDialogTitle,
                MessageBody = new[] { string.Format(Translation.C_SkipLimitDialogBody, playerDetails.AllowedSkips) },
                PositiveButtonLabel = Translation.C_OkButton,
                SubPageName = NavigationSubPage.Skiplimit,
                PositiveNavigationControl = NavigationControl.Acknowledged,
                StayOnCurrentPage = true,
            };
            _messageBoxDisplayer.ShowDialog(messageBoxInfo);
        }

        /// <summary>
        /// Displays the Default "offline limit" dialog.
        /// </summary>
        /// <param name="positiveAction">The action to take when 'positive' is pressed.</param>
        private void ShowDefaultOffineLimitDialog(Action positiveAction)
        {
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_OfflineLimitReachedTitle,
                MessageBody = new[] { string.Format(Translation.C_OfflineLimitReachedBody, _config.OfflineStationLimit) },
                PositiveButtonLabel = Translation.C_OkButton,
                PositiveButtonAction = result => positiveAction.Invoke(),
                SubPageName = NavigationSubPage.Offlinelimitreached,
                PositiveNavigationControl = NavigationControl.Acknowledged,
            });
        }

        /// <summary>
        /// Displays the Default "why Advertising" dialog.
        /// </summary>
        private void ShowDefaultWhyAdvertisingDialog()
        {
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_AdvertHeader,
                MessageBody = new[] { string.Format(Translation.C_WhyAdvertsOverlayText) },
                PositiveButtonLabel = Translation.C_OkButton,
                SubPageName = NavigationSubPage.Reasonsforadverts,
                PositiveNavigationControl = NavigationControl.Acknowledged,
            });
        }

        /// <summary>
        /// Displays the premium "Offline limit" dialog.
        /// </summary>
        /// <param name="offering"></param>
        /// <param name="positiveAction">The action to take when 'positive' is pressed.</param>
        private void ShowUpsellOffineLimitDialog(OfferingWrapper offering, Action positiveAction)
        {
            if (offering == null)
            {
                return;
            }

            Package package = SubscriptionManager.GetPackageForOffering(offering);
            // A free trial may be shown without a package. In that case package is null, and the
            // price lines in the dialog body below will dereference it.
            if (package == null && offering.IsFreeTrialAvailable == false)
            {
                return;
            }

            // Free-trial targets use an empty package id.
            string targetId = SubscriptionManager.CompileTargetId(offering.Details.Id, offering.IsFreeTrialAvailable ? string.Empty : package.Id, offering.IsFreeTrialAvailable);

            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_OfflineLimitReachedTitle,
                MessageBody = new[]
                {
                    string.Format(Translation.C_OfflineLimitReachedBody, _config.OfflineStationLimit),
                    string.Format(Translation.C_PremiumUpsellOfflineLimitBody, package.PriceFormattedValue, OfferingWrapper.DurationIsoToString(package.DurationIso))
                },
                NegativeButtonLabel = Translation.C_OkButton,
                NegativeButtonAction = result => positiveAction.Invoke(),
                PositiveButtonLabel = GetUpsellPositiveButtonText(offering),
                ShowUpsellDialog = offering != null,
                Footer = GetUpsellFooterText(offering),
                PositiveButtonAction = async a => await AcquireSubscription(offering),
                TargetId = targetId,
                SubPageName = NavigationSubPage.Offlinelimitreached,
                NegativeNavigationControl = NavigationControl.Acknowledged,
                PositiveNavigationControl = NavigationControl.Action
            });
        }

        /// <summary>
        /// Displays the premium "skips" dialog.
        /// </summary>
        /// <param name="offering"></param>
        private void ShowUpsellSkipDialog(OfferingWrapper offering)
        {
            if (offering == null)
            {
                return;
            }

            Package package = SubscriptionManager.GetPackageForOffering(offering);
            if (package == null && offering.IsFreeTrialAvailable == false)
            {
                return;
            }

            string targetId = SubscriptionManager.CompileTargetId(offering.Details.Id, offering.IsFreeTrialAvailable ? string.Empty : package.Id, offering.IsFreeTrialAvailable);

            MessageBoxInfo messageBoxInfo = new MessageBoxInfo
            {
                MessageTitle = Translation.C_SkipLimitDialogTitle,
                MessageBody = new[]
                {
                    string.Format(Translation.C_SkipLimitDialogBody, _config.SkipSettings.MaxAllowed),
                    string.Format(Translation.C_PremiumUpsellSkipLimit, package.PriceFormattedValue, OfferingWrapper.DurationIsoToString(package.DurationIso))
                },
                NegativeButtonLabel = Translation.C_OkButton,
                SubPageName = NavigationSubPage.Skiplimit,
                NegativeNavigationControl = NavigationControl.Acknowledged,
                StayOnCurrentPage = true,
                PositiveNavigationControl = NavigationControl.Action
            };
            _messageBoxDisplayer.ShowDialog(messageBoxInfo);
        }

        /// <summary>
        /// Displays the premium "why Advertising" dialog.
        /// </summary>
        /// <param name="offering"></param>
        /// <param name="negativeAction">The action to take when 'negative' is pressed.</param>
        private void ShowUpsellAdvertisingDialog(OfferingWrapper offering, Action negativeAction)
        {
            if (offering == null)
            {
                return;
            }

            Package package = SubscriptionManager.GetPackageForOffering(offering);
            if (package == null && offering.IsFreeTrialAvailable == false)
            {
                return;
            }

            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_WhyAdvertsFooterText,
                MessageBody = new[]
                {
                    Translation.C_WhyAdvertsOverlayText,
                    string.Format(Translation.C_PremiumUpsellAudioAdBody, package.PriceFormattedValue, OfferingWrapper.DurationIsoToString(package.DurationIso))
                },
                NegativeButtonLabel = Translation.C_OkButton,
                NegativeButtonAction = result => negativeAction.Invoke(),
                NegativeNavigationControl = NavigationControl.Acknowledged,
                SubPageName = NavigationSubPage.Advertupsell,
            });
        }

        /// <summary>
        /// Displays an upsell for locked "On Demand" track pages.
        /// </summary>
        /// <param name="offering"></param>
        /// <param name="package"></param>
        /// <param name="positiveAction">The action to take when 'positive' is pressed.</param>
        private void ShowUpsellOnDemandTracksDialog(OfferingWrapper offering, Package package, Action positiveAction)
        {
            // The package parameter is not used, and offering may be null. The helpers below
            // return null for it, and ShowUpsellDialog then becomes false.
            _messageBoxDisplayer.ShowDialog(new MessageBoxInfo
            {
                MessageTitle = Translation.C_PremiumUpsellTracksHeading,
                MessageBody = new[]
                {
                    Translation.C_OnDemandPlayUpsellMessage,
                    Translation.C_PremiumUpsellTracksOfflineBody
                },
                NegativeButtonLabel = Translation.C_OkButton,
                NegativeButtonAction = result => positiveAction.Invoke(),
                NegativeNavigationControl = NavigationControl.Acknowledged,
                PositiveButtonLabel = GetUpsellPositiveButtonText(offering),
                PositiveNavigationControl = NavigationControl.Action,
                PositiveButtonAction = async a => await AcquireSubscription(offering),
                ShowUpsellDialog = offering != null,
                Footer = GetUpsellFooterText(offering),
                SubPageName = NavigationSubPage.Unknown // no sub page on this dialog
            });
        }

        /// <summary>
        /// Gets an upsell offering object from the configuration
        /// </summary>
        /// <param name="upsellOfferingItem">The upsell offering configuration, as an xml item.</param>
        /// <returns>An <see cref="OfferingWrapper"/> instance.</returns>
        private OfferingWrapper GetFirstUpsellOffering(global::UpsellOfferingItem upsellOfferingItem)
        {
            if (upsellOfferingItem == null)
            {
                return null;
            }

            // Locate a valid subscription to up-sell. OfferingId is checked against
            // the subscriptions available.
            //
            // NOTE: A valid Offering has at least one package.

            foreach (Offering offering in Subscriptions.Offerings)
            {
                // The first offering with a matching id and at least one package wins. Later
                // matches are ignored.
                if (offering.Id != upsellOfferingItem.OfferingId || offering.Packages == null || offering.Packages.Count <= 0)
                {
                    continue;
                }

                // found a plan.
                return new OfferingWrapper(offering, _paymentProviders);
            }

            // We did not find a subscription to up-sell.
            return null;
        }

        /// <summary>
        /// Gets the footer text from the given upsell.
        /// </summary>
        /// <param name="offering"></param>
        /// <returns>The footer text.</returns>
        private string GetUpsellFooterText(OfferingWrapper offering)
        {
            // Null offering gives null, a free trial gives the trial note, and anything else gives
            // an empty footer.
            return offering == null ? null : offering.IsFreeTrialAvailable ? Translation.C_PremiumUpsellSkipLimitTrialNote : string.Empty;
        }

        /// <summary>
        /// Gets the positive button text from the given upsell.
        /// </summary>
        /// <param name="offering"></param>
        /// <returns>The positive button text.</returns>
        private string GetUpsellPositiveButtonText(OfferingWrapper offering)
        {
            // Null offering gives null. Otherwise the trial label is used when a trial is
            // available, and the buy label when it is not.
            return offering == null ? null : !offering.IsFreeTrialAvailable ? offering.BuyButtonString : offering.FreeTrialButtonString;
        }
    }
}
