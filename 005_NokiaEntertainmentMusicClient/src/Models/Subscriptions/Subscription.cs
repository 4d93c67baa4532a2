using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Configuration;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.FileIO;
using Nokia.Entertainment.Music.Client.Models.Payment;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Types;
using AccountSubscription = Nokia.Music.Private.Types.Account.Subscription;

namespace Nokia.Entertainment.Music.Client.Models.Subscriptions
{
    /// <summary>
    /// The user's premium subscription as the service reports it. The user's entitlements follow
    /// it: an active subscription upgrades them to its features, none (or a lapsed one) keeps the
    /// standard ones. Starting a trial, buying and cancelling go to the service; the user has the
    /// premium features only once the service answers with an active subscription (an unpaid
    /// purchase leaves everything as it was).
    /// </summary>
    internal sealed class Subscription : ISubscription
    {
        private SubscriptionStatus _status = SubscriptionStatus.None;
        private SubscriptionTransactionState _transactionState = SubscriptionTransactionState.Unknown;

        [Inject]
        public IFileHandler FileIo { private get; set; }

        [Inject]
        public ICryptoProvider CryptoProvider { private get; set; }

        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        public ISetUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public IApplicationConfiguration ApplicationConfiguration { private get; set; }

        [Inject]
        public IPaymentProcessor PaymentProcessor { private get; set; }

        [Inject]
        public ICulture Culture { private get; set; }

        [Inject]
        public ISettingsService Settings { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        public event Action SubscriptionChanged;

        public event Action TransactionStateChanged;

        public SubscriptionStatus Status
        {
            get { return _status; }
        }

        public DateTime? UpgradeRenewalDate { get; private set; }

        public FeatureConfiguration FeatureConfiguration { get; private set; }

        public int UpgradeRenewalDaysRemaining
        {
            get
            {
                if (UpgradeRenewalDate == null)
                {
                    return 0;
                }

                return Math.Max(0, (int)Math.Ceiling((UpgradeRenewalDate.Value - ServerTime.UtcNow).TotalDays));
            }
        }

        public bool FreeTrial { get; private set; }

        public string SubscriptionId { get; private set; }

        public SubscriptionTransactionState TransactionState
        {
            get { return _transactionState; }
        }

        /// <summary>
        /// The price of the premium offering the service lists (0 until the configuration is read).
        /// </summary>
        public decimal Price
        {
            get
            {
                var offering = PremiumOffering;
                return offering != null ? (decimal)offering.PriceValue : 0m;
            }
        }

        private PremiumOffering PremiumOffering
        {
            get
            {
                var offerings = ApplicationConfiguration != null ? ApplicationConfiguration.Offerings : null;
                return offerings != null && offerings.Offerings != null ? offerings.Offerings.FirstOrDefault() : null;
            }
        }

        public async Task InitializeSubscriptionAsync(string userId)
        {
            SetTransactionState(SubscriptionTransactionState.Working);
            try
            {
                var response = await MusicClient.GetUserSubscriptionsAsync();
                if (response != null && response.Succeeded && response.Result != null && response.Result.Subscriptions != null)
                {
                    Apply(response.Result.Subscriptions.FirstOrDefault(x => IsActive(x.Status)));
                }
                else
                {
                    // No subscription (the service answers 404 for a user without one) or the
                    // service could not be asked: the standard entitlements stay.
                    Apply(null);
                }

                SetTransactionState(SubscriptionTransactionState.Complete);
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Subscription not read: {0}", e.Message);
                SetTransactionState(SubscriptionTransactionState.Error);
            }
        }

        public void RemoveSubscription(string userId)
        {
            Apply(null);
        }

        public Task<bool> StartTrialSubscriptionAsync(string userId)
        {
            var offering = PremiumOffering;
            return AcquireAsync(userId, offering != null ? offering.Id : null, true);
        }

        public Task<bool> PurchaseSubscriptionAsync(string userId)
        {
            var offering = PremiumOffering;
            return AcquireAsync(userId, offering != null ? offering.Id : null, false);
        }

        public async Task<bool> CancelAsync(string userId)
        {
            if (string.IsNullOrEmpty(SubscriptionId))
            {
                return false;
            }

            SetTransactionState(SubscriptionTransactionState.Working);
            var response = await MusicClient.CancelSubscriptionAsync(SubscriptionId);
            bool cancelled = response != null && response.Succeeded;
            if (cancelled)
            {
                // The premium features stay until the paid period ends; the subscription no longer
                // renews.
                _status = SubscriptionStatus.Cancelled;
                RaiseSubscriptionChanged();
            }

            SetTransactionState(cancelled ? SubscriptionTransactionState.Complete : SubscriptionTransactionState.Error);
            return cancelled;
        }

        private async Task<bool> AcquireAsync(string userId, string offeringId, bool freeTrial)
        {
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(offeringId))
            {
                Logger.Warning(this, "No user or no premium offering to subscribe to.");
                return false;
            }

            SetTransactionState(SubscriptionTransactionState.Working);
            try
            {
                var response = await MusicClient.AcquireSubscriptionAsync(offeringId, Platform.WindowsStore, freeTrial);
                if (response == null || !response.Succeeded || response.Result == null)
                {
                    Logger.Info(this, "Subscription not acquired: {0}", response != null ? response.StatusCode.ToString() : "no response");
                    SetTransactionState(SubscriptionTransactionState.Error);
                    return false;
                }

                // What counts is what the service now reports for the user.
                await InitializeSubscriptionAsync(userId);
                bool subscribed = IsActive(_status);
                if (subscribed)
                {
                    MusicAnalytics.LogAction(AnalyticsEventType.SubscriptionStarted, freeTrial ? "trial" : "paid", false);
                }

                return subscribed;
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Subscription not acquired: {0}", e.Message);
                SetTransactionState(SubscriptionTransactionState.Error);
                return false;
            }
        }

        private static bool IsActive(SubscriptionStatus status)
        {
            return status == SubscriptionStatus.Active || status == SubscriptionStatus.Subscribed || status == SubscriptionStatus.AdFreeTrial || status == SubscriptionStatus.SystemGrace;
        }

        private void Apply(AccountSubscription subscription)
        {
            if (subscription == null)
            {
                _status = SubscriptionStatus.None;
                SubscriptionId = null;
                FreeTrial = false;
                UpgradeRenewalDate = null;
                FeatureConfiguration = null;
                UserEntitlements.Downgrade();
            }
            else
            {
                _status = subscription.Status;
                SubscriptionId = subscription.Id;
                FreeTrial = subscription.FreeTrial;
                UpgradeRenewalDate = subscription.Validity != null ? subscription.Validity.Expires : (DateTime?)null;
                FeatureConfiguration = subscription.Features;
                if (subscription.Features != null)
                {
                    UserEntitlements.SetUpgradedEntitlement(subscription.Features);
                }

                UserEntitlements.Upgrade();
            }

            RaiseSubscriptionChanged();
        }

        private void SetTransactionState(SubscriptionTransactionState state)
        {
            if (_transactionState == state)
            {
                return;
            }

            _transactionState = state;
            var handler = TransactionStateChanged;
            if (handler != null)
            {
                handler();
            }
        }

        private void RaiseSubscriptionChanged()
        {
            var handler = SubscriptionChanged;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
