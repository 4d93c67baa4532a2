using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.ApplicationProgress;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Premium;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Account;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Payments.Deprecated.Provider;
using Nokia.Payments.Deprecated.Subscription;
using Nokia.Utilities;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Subscription
{
    /// <summary>
    /// The user's unlimited music subscription: read from the music service (kept in isolated storage between
    /// runs), set up through the payment processor (a trial or a paid subscription to the store's offering), and
    /// given to the user's entitlements. While a setup is under way the premium pages show it busy; the payment
    /// processor's answer ends it, and the service's refusal is told to the user.
    /// </summary>
    public class Subscription : ISubscriptionTemp
    {
        private const string StorageFile = "userSubscription";

        private readonly IUserEntitlements _userEntitlements;
        private readonly IMessageBox _messageBox;
        private readonly ISubscriptionProcessor _processor;
        private readonly IStoreSettings _storeSettings;
        private readonly IApplicationDispatcherService _dispatcher;
        private readonly IMusicClientAnalytics _analytics;
        private readonly ISerialiser _serialiser;
        private readonly IApplicationSettings _applicationSettings;
        private readonly INavigationModel _navigation;
        private readonly IDeviceIdentifiers _deviceIdentifiers;
        private readonly HashSet<string> _setupInProgress = new HashSet<string>();
        private readonly object _lock = new object();

        private Nokia.Music.Private.Types.Account.Subscription _current;
        private bool _freeTrialAvailable;
        private bool _setupIsFreeTrial;
        private SubscriptionTransactionState _transactionState;

        public Subscription(
            IUserEntitlements userEntitlements,
            IMessageBox messageBox,
            ISubscriptionProcessor subscriptionProcessor,
            IStoreSettings storeSettings,
            IApplicationDispatcherService dispatcher,
            IMusicClientAnalytics analytics,
            ISerialiser serialiser,
            IApplicationSettings applicationSettings,
            INavigationModel navigation,
            IDeviceIdentifiers deviceIdentifiers)
        {
            _userEntitlements = userEntitlements;
            _messageBox = messageBox;
            _processor = subscriptionProcessor;
            _storeSettings = storeSettings;
            _dispatcher = dispatcher;
            _analytics = analytics;
            _serialiser = serialiser;
            _applicationSettings = applicationSettings;
            _navigation = navigation;
            _deviceIdentifiers = deviceIdentifiers;
            _current = _serialiser.Deserialize<Nokia.Music.Private.Types.Account.Subscription>(StorageFile);
            _processor.StatusChanged += OnTransactionStatusChanged;
        }

        public event Action SubscriptionChanged;

        public event Action TransactionStateChanged;

        public event VoidDelegate FreeTrialAvailableChanged;

        public event VoidDelegate FreeTrialExpired;

        public event BooleanDelegate SubscriptionSetupInProgressChanged;

        public IAudioQualityManager AudioQualityManager { get; set; }

        public IMusicClientLogger ClientLogger { get; set; }

        public IMusicClientFactory MusicApiFactory { get; set; }

        public ISignInManager SignInManager { get; set; }

        public SubscriptionStatus Status
        {
            get { return _current != null ? _current.Status : SubscriptionStatus.None; }
        }

        public SubscriptionType Type
        {
            get { return _current != null ? _current.Type : default(SubscriptionType); }
        }

        public DateTime? UpgradeRenewalDate
        {
            get { return _current != null && _current.Validity != null ? _current.Validity.Expires : (DateTime?)null; }
        }

        public FeatureConfiguration FeatureConfiguration
        {
            get { return _current != null ? _current.Features : null; }
        }

        public int UpgradeRenewalDaysRemaining
        {
            get
            {
                var renewal = UpgradeRenewalDate;
                return renewal.HasValue ? Math.Max(0, (int)Math.Ceiling((renewal.Value.ToUniversalTime() - DateTime.UtcNow).TotalDays)) : 0;
            }
        }

        public bool FreeTrial
        {
            get { return _current != null && _current.FreeTrial; }
        }

        public string SubscriptionId
        {
            get { return _current != null ? _current.Id : null; }
        }

        public decimal Price
        {
            get { return _current != null ? (decimal)_current.PriceValue : 0m; }
        }

        public bool Repeats
        {
            get { return _current != null && _current.Repeats; }
            set
            {
                if (_current != null)
                {
                    _current.Repeats = value;
                }
            }
        }

        public bool FreeTrialAvailable
        {
            get
            {
                return _freeTrialAvailable;
            }

            set
            {
                if (_freeTrialAvailable != value)
                {
                    _freeTrialAvailable = value;
                    FreeTrialAvailableChanged?.Invoke();
                }
            }
        }

        public SubscriptionTransactionState TransactionState
        {
            get
            {
                return _transactionState;
            }

            private set
            {
                if (_transactionState != value)
                {
                    _transactionState = value;
                    TransactionStateChanged?.Invoke();
                }
            }
        }

        public Task InitializeSubscriptionAsync(string userId)
        {
            return GetUserSubscriptions(userId);
        }

        public void RemoveSubscription(string userId)
        {
            RemoveSubscription();
        }

        /// <summary>
        /// Forgets the user's subscription (signed out): the entitlements go back to the free ones.
        /// </summary>
        public void RemoveSubscription()
        {
            bool hadSubscription = _current != null;
            _current = null;
            _serialiser.Destroy(StorageFile);
            _userEntitlements.Downgrade();
            if (hadSubscription)
            {
                SubscriptionChanged?.Invoke();
            }
        }

        public Task<bool> StartTrialSubscriptionAsync(string userId)
        {
            return Task.FromResult(BeginSetup(userId, true));
        }

        public Task<bool> PurchaseSubscriptionAsync(string userId)
        {
            return Task.FromResult(BeginSetup(userId, false));
        }

        public async Task<bool> CancelAsync(string userId)
        {
            if (SubscriptionId == null)
            {
                return false;
            }

            var response = await MusicApiFactory.Create().CancelSubscriptionAsync(SubscriptionId).ConfigureAwait(false);
            if (response.Succeeded)
            {
                await GetUserSubscriptions(userId).ConfigureAwait(false);
            }

            return response.Succeeded;
        }

        public void BeginSubscriptionSetup(string userId, bool freeTrial)
        {
            BeginSetup(userId, freeTrial);
        }

        public void EndSubscriptionSetup(string userId)
        {
            bool ended;
            lock (_lock)
            {
                ended = userId != null && _setupInProgress.Remove(userId);
            }

            if (ended)
            {
                SubscriptionSetupInProgressChanged?.Invoke(false);
            }
        }

        public bool SubscriptionSetupInProgress(string userId)
        {
            lock (_lock)
            {
                return userId != null && _setupInProgress.Contains(userId);
            }
        }

        /// <summary>
        /// Reads the user's subscriptions from the music service (for this device) and takes them.
        /// </summary>
        public async Task GetUserSubscriptions(string userId, Action complete = null)
        {
            try
            {
                var response = await MusicApiFactory.Create().GetUserSubscriptionsAsync(_deviceIdentifiers.Imei).ConfigureAwait(false);
                if (response.Succeeded && response.Result != null)
                {
                    await Update(userId, response.Result.Subscriptions ?? new List<Nokia.Music.Private.Types.Account.Subscription>()).ConfigureAwait(false);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    // The service knows no subscription of the user.
                    await Update(userId, new List<Nokia.Music.Private.Types.Account.Subscription>()).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Subscriptions could not be fetched: {0}", e.Message);
            }
            finally
            {
                complete?.Invoke();
            }
        }

        public void NotifyPaymentFailed(string userId)
        {
            TransactionState = SubscriptionTransactionState.Failed;
            EndSubscriptionSetup(userId);
        }

        public Task ShowFreeTrialExpiredMessage(AsyncCallback callback)
        {
            _dispatcher.UiDispatch(() => _messageBox.BeginShow(
                Resource.ApplicationNameTitlecasePremium,
                Resource.PremiumPanoIntroText,
                new[] { Resource.PremiumPanoDetailsButton, Resource.ApplicationButtonCancel },
                0,
                callback));
            return Task.FromResult(0);
        }

        /// <summary>
        /// Takes the user's subscriptions: the active (or cancelled, still running) unlimited music one is the
        /// user's subscription; a trial is offered while the user has never had one. A trial that ran out since the
        /// last update is announced (checkFreeTrial).
        /// </summary>
        public Task Update(string userId, IList<Nokia.Music.Private.Types.Account.Subscription> userSubscriptions, bool checkFreeTrial = true)
        {
            var subscriptions = userSubscriptions ?? new List<Nokia.Music.Private.Types.Account.Subscription>();
            var running = subscriptions.FirstOrDefault(s => s.Type == SubscriptionType.UnlimitedMusic
                && (s.Status == SubscriptionStatus.Active || s.Status == SubscriptionStatus.Cancelled));
            bool trialRanOut = checkFreeTrial && _current != null && _current.FreeTrial && _current.Status == SubscriptionStatus.Active
                && (running == null || !running.FreeTrial);

            FreeTrialAvailable = !subscriptions.Any(s => s.FreeTrial);
            if (running != null)
            {
                UpdateActiveOrCancelledSubscription(running);
            }
            else if (_current != null)
            {
                RemoveSubscription();
            }

            if (trialRanOut)
            {
                FreeTrialExpired?.Invoke();
            }

            return Task.FromResult(0);
        }

        public void UpdateActiveOrCancelledSubscription(Nokia.Music.Private.Types.Account.Subscription subscriptionResponse)
        {
            if (subscriptionResponse == null)
            {
                return;
            }

            _current = subscriptionResponse;
            _serialiser.Serialise(StorageFile, subscriptionResponse);
            if (subscriptionResponse.Features != null && subscriptionResponse.Status.IsActiveSubscriptionState())
            {
                _userEntitlements.Upgrade(subscriptionResponse.Features);
            }
            else
            {
                _userEntitlements.Downgrade();
            }

            SubscriptionChanged?.Invoke();
        }

        /// <summary>
        /// Hands the store's premium mixes offering (the premium page's) to the payment processor for the user (a trial when asked
        /// and offered).
        /// </summary>
        private bool BeginSetup(string userId, bool freeTrial)
        {
            Guid userGuid;
            var offering = _storeSettings.ClientOfferings != null && _storeSettings.ClientOfferings.Offerings != null
                ? _storeSettings.ClientOfferings.Offerings.FirstOrDefault(o => o.Type == SubscriptionType.PremiumMixes && (!freeTrial || o.FreeTrial))
                  ?? _storeSettings.ClientOfferings.Offerings.FirstOrDefault(o => o.Type == SubscriptionType.PremiumMixes)
                : null;
            if (userId == null || offering == null || !Guid.TryParse(userId, out userGuid))
            {
                Logger.Warning(this, "No subscription can be set up: user {0}, offering {1}", userId, offering != null ? offering.Id : null);
                TransactionState = SubscriptionTransactionState.Failed;
                SubscriptionSetupInProgressChanged?.Invoke(false);
                return false;
            }

            lock (_lock)
            {
                if (!_setupInProgress.Add(userId))
                {
                    return true;
                }
            }

            _setupIsFreeTrial = freeTrial && offering.FreeTrial;
            TransactionState = SubscriptionTransactionState.Processing;
            SubscriptionSetupInProgressChanged?.Invoke(true);
            _processor.Process(userGuid, new ProductInfo
            {
                Id = offering.Id,
                PaymentProductId = offering.Id,
                IsSubscription = true,
                Title = Resource.ApplicationNameTitlecasePremium,
                Subtitle = Resource.PremiumOPESubtitle,
                Price = offering.PriceValue,
                CurrencyCode = offering.PriceCurrency
            });
            return true;
        }

        private void OnTransactionStatusChanged(SubscriptionTransaction transaction)
        {
            string userId = transaction.UserId.ToString();
            switch (transaction.Status)
            {
                case TransactionStatus.Initiated:
                case TransactionStatus.PaymentInitiated:
                case TransactionStatus.PaymentComplete:
                    TransactionState = SubscriptionTransactionState.Processing;
                    break;
                case TransactionStatus.Completed:
                    TransactionState = SubscriptionTransactionState.Complete;
                    _analytics.LogSubscriptionActivated(transaction.UserId, _setupIsFreeTrial);
                    EndSubscriptionSetup(userId);
                    GetUserSubscriptions(userId);
                    break;
                case TransactionStatus.InitialisationFailed:
                    // The service refused the subscription or the trial (an unpaid user gets 402): the user is told.
                    bool trial = _setupIsFreeTrial;
                    NotifyPaymentFailed(userId);
                    _dispatcher.UiDispatch(() => _messageBox.BeginShow(
                        trial ? Resource.PremiumTrialNotAvailableTitle : Resource.RecurringSubscriptionFailedTitle,
                        trial ? Resource.PremiumTrialNotAvailableText : Resource.RecurringSubscriptionFailedText1,
                        new[] { Resource.MessageBoxOkButton }));
                    break;
                default:
                    NotifyPaymentFailed(userId);
                    break;
            }
        }
    }
}
