/*
 * Drives the premium subscription settings flyout by exposing display strings and flags for
 * binding, plus commands to start a free trial, sign in, purchase or cancel. Each command first
 * awaits a connection check, and most then require the account to reach the Connected state before
 * calling the subscription's asynchronous operation. The flyout is hidden during these flows and
 * reopened afterwards through ShowFlyout. The subscription object is the shared state: when it or
 * its transaction state changes, the overrides rebuild the display strings and raise change
 * notifications so that bound flags and command availability refresh. Initialise fills the strings
 * for the first time.
 */
namespace Nokia.Entertainment.Music.Client.ViewModels.Settings
{
    using Nokia.Entertainment.Music.Client.Commands;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Configuration;
    using Nokia.Entertainment.Music.Client.Models.Notification;
    using Nokia.Entertainment.Music.Client.Models.Premium;
    using Nokia.Entertainment.Music.Client.Models.Settings;
    using Nokia.Entertainment.Music.Client.Strings;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Private.Types.Account;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// View model for the premium subscription panel, constructed with a dispatcher that is passed
    /// to the base type.
    /// </summary>
    internal sealed class NokiaMusicPlusViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the display strings, written only through the private setters that
        /// call SetProperty with the property name.
        /// </summary>
        private string _subscriptionHeading;
        private string _paymentDetails;
        private string _subscriptionTypeText;
        private string _priceAndPeriodMessage;
        /// <summary>
        /// Becomes true only after a purchase that leaves a paid, non-trial Active subscription,
        /// and is cleared by PurchaseSuccessCommand.
        /// </summary>
        private bool _justPurchasedSubscription;
        private string _freeTrialPricePeriodMessage;

        /// <summary>
        /// Injected dependencies; the constructor only builds commands and reads none of them, so
        /// they are first used when a command runs or Initialise is called.
        /// </summary>
        [Inject]
        public IAudioQualityManager AudioQualityManager { get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public IApplicationConfiguration ApplicationConfiguration { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public ICommand StartFreeTrialCommand { get; private set; }

        public ICommand SignInCommand { get; private set; }

        public ICommand PurchaseSubscriptionCommand { get; private set; }

        public ICommand CancelSubscriptionCommand { get; private set; }

        public ICommand PurchaseSuccessCommand { get; private set; }

        public string SubscriptionHeading
        {
            get
            {
                return this._subscriptionHeading;
            }

            private set
            {
                SetProperty(ref this._subscriptionHeading, value, "SubscriptionHeading");
            }
        }
        
        public string PaymentDetails
        {
            get
            {
                return this._paymentDetails;
            }

            private set
            {
                SetProperty(ref this._paymentDetails, value, "PaymentDetails");
            }
        }
        
        public string SubscriptionTypeText
        {
            get
            {
                return this._subscriptionTypeText;
            }

            private set
            {
                SetProperty(ref this._subscriptionTypeText, value, "SubscriptionTypeText");
            }
        }
        
        public string PriceAndPeriodMessage
        {
            get
            {
                return this._priceAndPeriodMessage;
            }

            private set
            {
                SetProperty(ref this._priceAndPeriodMessage, value, "PriceAndPeriodMessage");
            }
        }

        public string FreeTrialPricePeriodMessage
        {
            get
            {
                return this._freeTrialPricePeriodMessage;
            }

            private set
            {
                SetProperty(ref this._freeTrialPricePeriodMessage, value, "FreeTrialPricePeriodMessage");
            }
        }

        /// <summary>
        /// Has no backing field and is recomputed on each read: true for every account state other
        /// than Connected.
        /// </summary>
        public bool DisplaySignInLink
        {
            get
            {
                return this.Account.AccountState != AccountState.Connected;
            }
        }

        /// <summary>
        /// Recomputed on each read from the subscription status; OnSubscriptionChanged raises its
        /// change notification.
        /// </summary>
        public bool HasSubscription
        {
            get
            {
                return this.Subscription.Status.IsActiveSubscriptionState();
            }
        }

        public bool JustPurchasedSubscription
        {
            get
            {
                return this._justPurchasedSubscription;
            }

            private set
            {
                SetProperty(ref this._justPurchasedSubscription, value, "JustPurchasedSubscription");
            }
        }

        /// <summary>
        /// Wraps the private check as a bindable property; both subscription overrides raise its
        /// notification.
        /// </summary>
        public bool CanPurchaseSubscriptionProperty
        {
            get
            {
                return this.CanPurchaseSubscription();
            }
        }

        public bool CanCancelSubscriptionProperty
        {
            get
            {
                return this.CanCancelSubscription();
            }
        }

        public NokiaMusicPlusViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // Only the free trial command gets a real CanExecute predicate; purchase and cancel
            // always report executable, and their availability is exposed through the two
            // Can...Property flags instead.
            this.StartFreeTrialCommand = new DelegateCommand(this.OnStartFreeTrial, this.CanStartFreeTrial);
            this.SignInCommand = new DelegateCommand(this.OnSignIn);
            this.CancelSubscriptionCommand = new DelegateCommand(this.OnCancelSubscription, () => true);
            this.PurchaseSubscriptionCommand = new DelegateCommand(this.OnPurchaseSubscription, () => true);
            this.PurchaseSuccessCommand = new DelegateCommand(this.OnPurchaseSuccess);
        }

        /// <summary>
        /// Clears the just-purchased flag so any purchase confirmation bound to it is dismissed.
        /// </summary>
        private void OnPurchaseSuccess()
        {
            this.JustPurchasedSubscription = false;
        }

        /// <summary>
        /// Fills the display strings from the current subscription and configuration; later changes
        /// arrive through OnSubscriptionChanged.
        /// </summary>
        public void Initialise()
        {
            this.InitialiseSubscriptionInformation();
        }

        /// <summary>
        /// Cancelling needs a paid subscription that is Active, not a free trial, and has no
        /// transaction in progress; for example, Active with FreeTrial set gives false.
        /// </summary>
        private bool CanCancelSubscription()
        {
            return (this.Subscription.Status == SubscriptionStatus.Active && 
                    this.Subscription.FreeTrial == false &&
                    this.Subscription.TransactionState != SubscriptionTransactionState.Working);
        }

        /// <summary>
        /// Purchasing is open while on a trial (the FreeTrial flag or AdFreeTrial status) or with
        /// no subscription, but never while a transaction is Working.
        /// </summary>
        private bool CanPurchaseSubscription()
        {
            return (this.Subscription.FreeTrial ||
                    this.Subscription.Status == SubscriptionStatus.AdFreeTrial || 
                    this.Subscription.Status == SubscriptionStatus.None) && 
                    this.Subscription.TransactionState != SubscriptionTransactionState.Working;
        }

        /// <summary>
        /// Runs the purchase only if the connection check passes and the account reaches Connected;
        /// if either step fails, the method simply returns.
        /// </summary>
        private async void OnPurchaseSubscription()
        {
            if (await this.CheckConnection() == true)
            {
                if (await this.Account.ToStateAsync(AccountStateRequirement.Connected))
                {
                    await this.OnPurchaseSubscriptionCore();
                }
            }
        }

        /// <summary>
        /// Hides the flyout before awaiting the purchase and reopens it on every path, either at
        /// once or after the error dialog closes.
        /// </summary>
        private async Task OnPurchaseSubscriptionCore()
        {
            this.MusicAnalytics.LogAction(AnalyticsEventType.SubscribeClicked);
            this.SettingFlyouts.HideNokiaMusicPlusFlyout();
                
            bool purchased = await this.Subscription.PurchaseSubscriptionAsync(this.Account.Id);
                
            // A true result alone is not enough: the subscription must also be Active and not a
            // trial before the purchase is treated as started.
            if (purchased == true &&
                this.Subscription.FreeTrial == false &&
                this.Subscription.Status == SubscriptionStatus.Active)
            {
                this.JustPurchasedSubscription = true;
                    
                // Important event SubscriptionStarted
                this.MusicAnalytics.LogAction(AnalyticsEventType.SubscriptionStarted);
            }

            // If server purchase has failed or we did get a service error
            // from receipt verification
            if (this.Subscription.TransactionState == SubscriptionTransactionState.Error)
            {
                // The Close button's action reopens the flyout, so the flyout only returns after
                // the error has been acknowledged.
                await this.MessageDialog.ShowAsync(
                    Nokia.Entertainment.Music.Client.Strings.Translation.NokiaMusicPlusBuySubscriptionServiceErrorBody,
                    Nokia.Entertainment.Music.Client.Strings.Translation.NokiaMusicPlusBuySubscriptionServiceErrorHeader,
                    new MessageDialogCommand(MessageDialogCommandType.Close, () => this.ShowFlyout()));
            }
            else
            {
                this.ShowFlyout();
            }
        }

        /// <summary>
        /// Needs loaded offerings, a PremiumMixes offering found with the lookup flag true, and a
        /// status eligible for a trial; the null check short-circuits before the lookup is called.
        /// </summary>
        private bool CanStartFreeTrial()
        {
            return (this.ApplicationConfiguration.Offerings != null &&
                    this.ApplicationConfiguration.Offerings.GetPremiumOfferingOfType(SubscriptionType.PremiumMixes, true) != null &&
                    this.Subscription.Status.IsEligibleForFreeTrialState());
        }

        /// <summary>
        /// The result of the sign-in step is ignored, so the flyout reopens whether or not the
        /// account reached Connected.
        /// </summary>
        private async void OnSignIn()
        {
            if (await this.CheckConnection() == true)
            {
                this.SettingFlyouts.HideNokiaMusicPlusFlyout();
                await this.Account.ToStateAsync(AccountStateRequirement.Connected);
                this.ShowFlyout();
            }
        }

        /// <summary>
        /// Unlike the purchase path, the flyout is hidden before the account step, so a failed
        /// sign-in leaves it hidden.
        /// </summary>
        private async void OnStartFreeTrial()
        {
            if (await this.CheckConnection() == true)
            {
                this.SettingFlyouts.HideNokiaMusicPlusFlyout();
                if (await this.Account.ToStateAsync(AccountStateRequirement.Connected))
                {
                    await this.OnStartFreeTrialCore();
                }
            }
        }

        /// <summary>
        /// With no subscription at all the trial is started at once. Afterwards, a Working or
        /// Unknown transaction state defers the start to the next SubscriptionChanged event; any
        /// other state starts it immediately.
        /// </summary>
        private async Task OnStartFreeTrialCore()
        {
            if (this.Subscription.Status == SubscriptionStatus.None)
            {
                await this.SubscriptionOnSubscriptionChanged();
            }

            if (this.Subscription.TransactionState == SubscriptionTransactionState.Working || this.Subscription.TransactionState == SubscriptionTransactionState.Unknown)
            {
                this.Subscription.SubscriptionChanged += this.SubscriptionOnSubscriptionChangedEvent;
            }
            else
            {
                await this.SubscriptionOnSubscriptionChanged();
            }
        }

        /// <summary>
        /// Adapter with the event's signature that awaits the Task-returning handler.
        /// </summary>
        private async void SubscriptionOnSubscriptionChangedEvent()
        {
            await this.SubscriptionOnSubscriptionChanged();
        }

        private async Task SubscriptionOnSubscriptionChanged()
        {
            // Unhooking first makes a deferred start run only once per registration; removing a
            // delegate that is not attached does nothing, so direct calls are unaffected.
            this.Subscription.SubscriptionChanged -= this.SubscriptionOnSubscriptionChangedEvent;

            // Free trial.
            this.MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialClicked);
            bool startFreeTrial = await this.Subscription.StartTrialSubscriptionAsync(this.Account.Id);
            // The trial counts as started only when the call succeeds and the subscription reports
            // FreeTrial; otherwise the flyout is simply reopened.
            if (startFreeTrial == true && this.Subscription.FreeTrial == true)
            {
                this.MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialStarted);

                // The Settings button reopens the flyout, while Close only dismisses the dialog.
                await this.MessageDialog.ShowAsync(
                    Nokia.Entertainment.Music.Client.Strings.Translation.NokiaMusicPlusSubscriptionActivatedMessageBody,
                    string.Empty,
                    new MessageDialogCommand(MessageDialogCommandType.Settings, () => this.ShowFlyout()),
                    new MessageDialogCommand(MessageDialogCommandType.Close));
            }
            else
            {
                this.ShowFlyout();
            }
        }
        
        /// <summary>
        /// The confirmation shows the renewal date in the month-day "m" pattern; a missing date
        /// formats as the default DateTime value. Yes continues to cancellation and No reopens the
        /// flyout.
        /// </summary>
        private async void OnCancelSubscription()
        {
            if (await this.CheckConnection() == true)
            {
                // Ask confirmation from the user for cancellation.
                await this.MessageDialog.ShowAsync(
                    string.Format(Nokia.Entertainment.Music.Client.Strings.Translation.NokiaMusicPlusCancelSubscriptionConfirmMessage, this.Subscription.UpgradeRenewalDate.GetValueOrDefault().ToString("m")),
                    string.Empty,
                    new MessageDialogCommand(MessageDialogCommandType.Yes, () => this.CancelSubscriptionCore()),
                    new MessageDialogCommand(MessageDialogCommandType.No, () => this.ShowFlyout()));
            }
        }

        /// <summary>
        /// The flyout is reopened before the cancel request is awaited, so it is already showing
        /// while the request runs. A failure shows an error whose OK reopens it again.
        /// </summary>
        private async void CancelSubscriptionCore()
        {
            this.ShowFlyout();

            // Try to cancel the subscription.
            bool cancellationStatus = await this.Subscription.CancelAsync(this.Account.Id);

            if (cancellationStatus == false)
            {
                await this.MessageDialog.ShowAsync(
                    Nokia.Entertainment.Music.Client.Strings.Translation.NokiaMusicPlusCancelSubscriptionErrorMessage,
                    string.Empty,
                    new MessageDialogCommand(MessageDialogCommandType.Ok, () => this.ShowFlyout()));
            }
            else
            {
                this.MusicAnalytics.LogAction(AnalyticsEventType.SubscriptionCancelled);
            }
        }

        private void ShowFlyout()
        {
            this.SettingFlyouts.ShowNokiaMusicPlusFlyout(true, this.GetType(), "ShowFlyout");
        }

        /// <summary>
        /// A transaction state change affects only purchase and cancel availability, so only those
        /// flags and commands are refreshed; the free trial command is not.
        /// </summary>
        protected override void SubscriptionOnTransactionStateChanged()
        {
            base.OnPropertyChanged("TransactionState");
            base.OnPropertyChanged("CanPurchaseSubscriptionProperty");
            base.OnPropertyChanged("CanCancelSubscriptionProperty");
            this.CancelSubscriptionCommand.RaiseCanExecuteChanged();
            this.PurchaseSubscriptionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Strings are rebuilt before the notifications are raised, so bound views read the new
        /// text and flags together.
        /// </summary>
        protected override void OnSubscriptionChanged()
        {
            this.InitialiseSubscriptionInformation();

            this.StartFreeTrialCommand.RaiseCanExecuteChanged();
            this.PurchaseSubscriptionCommand.RaiseCanExecuteChanged();
            base.OnPropertyChanged("HasSubscription");
            base.OnPropertyChanged("CanPurchaseSubscriptionProperty");
            base.OnPropertyChanged("CanCancelSubscriptionProperty");
        }

        /// <summary>
        /// Every string is cleared first so that text from an earlier branch cannot persist; then
        /// only the first matching branch fills any of them.
        /// </summary>
        private void InitialiseSubscriptionInformation()
        {
            this.SubscriptionHeading = string.Empty;
            this.PaymentDetails = string.Empty;
            this.SubscriptionTypeText = string.Empty;
            this.PriceAndPeriodMessage = string.Empty;
            this.FreeTrialPricePeriodMessage = string.Empty;

            // User is eligible to start free trial
            if (this.CanStartFreeTrial())
            {
                PremiumOffering premiumOffering = this.ApplicationConfiguration.Offerings.GetPremiumOfferingOfType(SubscriptionType.PremiumMixes, true);
                if (premiumOffering != null)
                {
                    // The trial message is filled with the offering's membership days.
                    this.FreeTrialPricePeriodMessage = string.Format(Translation.NokiaMusicPlusTrialPeriodMessage, premiumOffering.MembershipDays);
                }
            }
            else if (this.CanPurchaseSubscription())
            {
                this.SubscriptionHeading = Translation.NokiaMusicPlusActiveTrialHeading;
                this.SubscriptionTypeText = Translation.NokiaMusicPlusPaymentDetailsTrialBody;
                // Shows the days left on the trial, formatted by FormatRenewalDaysRemainingText.
                this.PaymentDetails = FormatRenewalDaysRemainingText(this.Subscription.UpgradeRenewalDaysRemaining);

                // User is eligible to upgrade on an active trial or was recently subscribed
                if (this.ApplicationConfiguration.Offerings != null)
                {
                    // This lookup passes false where the trial lookup passes true, and a missing
                    // offering leaves the price message empty.
                    PremiumOffering premiumOffering = this.ApplicationConfiguration.Offerings.GetPremiumOfferingOfType(SubscriptionType.PremiumMixes, false);
                    if (premiumOffering != null)
                    {
                        // The price is formatted with the client configuration's currency format
                        // and combined with the membership days.
                        this.PriceAndPeriodMessage = string.Format(
                            Translation.NokiaMusicPlusPriceAndPeriodMessage, premiumOffering.PriceValue.ToString(this.ApplicationConfiguration.ClientConfiguration.CurrencyFormat), premiumOffering.MembershipDays);
                    }
                }
            }
            else if (this.Subscription.Status.IsActiveSubscriptionState())
            {
                this.SubscriptionHeading = Translation.NokiaMusicPlusActiveHeading;
                
                // Active shows the price and the renewal date, Cancelled shows the days remaining,
                // and any other active state shows only the heading.
                if (this.Subscription.Status == SubscriptionStatus.Active)
                {
                    this.PaymentDetails = string.Format(
                            Translation.NokiaMusicPlusPaymentDetailsBody,
                            this.Subscription.Price.ToString(this.ApplicationConfiguration.ClientConfiguration.CurrencyFormat),
                            this.Subscription.UpgradeRenewalDate.GetValueOrDefault().ToString("m"));
                }
                else if(this.Subscription.Status == SubscriptionStatus.Cancelled)
                {
                    this.SubscriptionTypeText = Translation.NokiaMusicPlusPaymentDetailsSubCancelledBody;
                    this.PaymentDetails = FormatRenewalDaysRemainingText(this.Subscription.UpgradeRenewalDaysRemaining);
                }
            }
        }

        /// <summary>
        /// Chooses the text by count: 5 gives the plural message with 5, 1 gives the one-day text,
        /// 0 gives the today text, and any negative value gives an empty string.
        /// </summary>
        private string FormatRenewalDaysRemainingText(int daysRemaining)
        {
            if (daysRemaining > 1)
            {
                return string.Format(Translation.NokiaMusicPlusPaymentDetailsExpiredBody, daysRemaining);
            }
            else if (daysRemaining == 1)
            {
                return Translation.NokiaMusicPlusPaymentDetailsExpireIn1DayBody;
            }
            else if (daysRemaining == 0)
            {
                return Translation.NokiaMusicPlusPaymentDetailsExpireTodayBody;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
