/*
 * Drives the premium subscription page. While the page is shown, it listens to subscription,
 * sign-in and home view events, and each event recomputes either the offering (price and trial
 * availability from the store's client offerings) or the subscription state. The Subscribe and Try
 * commands start setup through the sign-in manager's secure operation and mark the view busy. The
 * busy state clears when the subscription model reports progress or the operation fails.
 * _subscriptionSignInStarted mirrors IsBusy, so a busy state survives leaving the page and
 * returning to it. When the application is reactivated, EndSubscriptionSetup is called for the
 * signed-in user.
 */
using System;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.ApplicationProgress;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Panorama;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types.Account;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Notification;
using Nokia.Utilities.Phone.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.Premium
{
    public sealed class PremiumViewModel : MusicViewModelBase
    {
        /// <summary>
        /// Prices that differ by no more than this count as equal, so SubscriptionPrice notifies
        /// only on a real change: going from 4.99 to 4.99005 differs by 0.00005 and is ignored.
        /// </summary>
        private const double PriceMatchTolerance = 0.0001;

        private readonly IMessageBox _messageBox;

        private readonly IStoreSettings _settings;

        private readonly ISignInManager _signInManager;

        private readonly ISubscriptionTemp _subscription;

        private bool _freeTrial;

        private bool _freeTrialAvailable;

        private int _freeTrialAvailableDays;

        private int _freeTrialDays;

        private IPanoramaModel _panoramaModel;

        /// <summary>
        /// Follows every IsBusy assignment; NavigatedToHook ORs it into the busy calculation, so a
        /// sign-in started before leaving the page keeps the page busy on return.
        /// </summary>
        private bool _subscriptionSignInStarted;

        private bool isBusy;

        private double subscriptionPrice;

        private bool subscriptionSetup;

        public PremiumViewModel(ISubscriptionTemp subscription, IStoreSettings settings, ISignInManager signInManager, IMessageBox messageBox)
        {
            ContinueCommand = new DelegateCommand(OnContinueCommand);
            TryCommand = new DelegateCommand(OnTryCommand);
            SubscribeCommand = new DelegateCommand(OnSubscribeCommand);
            MoreInfoCommand = new DelegateCommand(OnMoreInfoCommand);
            _subscription = subscription;
            _settings = settings;
            _signInManager = signInManager;
            _messageBox = messageBox;
        }

        /// <summary>
        /// Write-only: the Activated handler is attached once, when the value is injected, and is
        /// not tied to navigation like the handlers in NavigatedToHook; a null value throws
        /// ArgumentNullException.
        /// </summary>
        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                value.Activated += OnApplicationActivated;
            }
        }

        [Inject]
        public Lyrics.ILyricsControlVm Lyrics { get; set; }

        /// <summary>
        /// Only the first non-null value is kept; later assignments are ignored while a model is
        /// held.
        /// </summary>
        [Inject]
        public IPanoramaModel PanoramaModel
        {
            set
            {
                if (_panoramaModel == null)
                {
                    _panoramaModel = value;
                }
            }
        }

        [Inject]
        public IPhoneTasks PhoneTasks { get; set; }

        public ICommand ContinueCommand { get; private set; }

        public string CurrencyFormat
        {
            get
            {
                return _settings.Configuration.CurrencyFormat;
            }
        }

        public bool FreeTrial
        {
            get
            {
                return _freeTrial;
            }
            set
            {
                if (_freeTrial != value)
                {
                    _freeTrial = value;
                    RaisePropertyChanged("FreeTrial");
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
                    RaisePropertyChanged("FreeTrialAvailable");
                }
            }
        }

        public int FreeTrialAvailableDays
        {
            get
            {
                return _freeTrialAvailableDays;
            }
            set
            {
                if (_freeTrialAvailableDays != value)
                {
                    _freeTrialAvailableDays = value;
                    RaisePropertyChanged("FreeTrialAvailableDays");
                }
            }
        }

        public int FreeTrialDays
        {
            get
            {
                return _freeTrialDays;
            }
            set
            {
                if (_freeTrialDays != value)
                {
                    _freeTrialDays = value;
                    RaisePropertyChanged("FreeTrialDays");
                }
            }
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    RaisePropertyChanged("IsBusy");
                }
                // Assigned even when the value has not changed, so the flag always equals the last
                // value given to IsBusy.
                _subscriptionSignInStarted = isBusy;
            }
        }

        public ICommand MoreInfoCommand { get; private set; }

        public ICommand SubscribeCommand { get; private set; }

        public double SubscriptionPrice
        {
            get
            {
                return subscriptionPrice;
            }
            set
            {
                if (Math.Abs(subscriptionPrice - value) > PriceMatchTolerance)
                {
                    subscriptionPrice = value;
                    RaisePropertyChanged("SubscriptionPrice");
                    // CurrencyFormat is raised together with the price so that bindings combining
                    // the two re-evaluate.
                    RaisePropertyChanged("CurrencyFormat");
                }
            }
        }

        public bool SubscriptionSetup
        {
            get
            {
                return subscriptionSetup;
            }
            set
            {
                if (subscriptionSetup != value)
                {
                    subscriptionSetup = value;
                    RaisePropertyChanged("SubscriptionSetup");
                }
            }
        }

        public ICommand TryCommand { get; private set; }

        /// <summary>
        /// Takes the same path as tapping Subscribe: a paid, non-trial setup through
        /// BeginSubscription(false).
        /// </summary>
        public void InitSubscriptionCommand()
        {
            SubscribeCommand.Execute(null);
        }

        /// <summary>
        /// Detaches each handler attached in NavigatedToHook; removing the HomeViewFetched handler
        /// does nothing if that handler has already detached itself.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            _panoramaModel.HomeViewFetched -= OnHomeViewDataFetched;
            _subscription.SubscriptionChanged -= OnSubscriptionChanged;
            _subscription.SubscriptionSetupInProgressChanged -= OnSubscriptionSetupInProgressChanged;
            _subscription.FreeTrialExpired -= OnFreeTrialExpired;
            _subscription.FreeTrialAvailableChanged -= OnFreeTrialAvailableChanged;
            _signInManager.SigninStateChanged -= UserOnSigninStateChanged;
        }

        protected override void NavigatedToHook()
        {
            _panoramaModel.HomeViewFetched += OnHomeViewDataFetched;
            _subscription.SubscriptionChanged += OnSubscriptionChanged;
            _subscription.SubscriptionSetupInProgressChanged += OnSubscriptionSetupInProgressChanged;
            _subscription.FreeTrialExpired += OnFreeTrialExpired;
            _subscription.FreeTrialAvailableChanged += OnFreeTrialAvailableChanged;
            _signInManager.SigninStateChanged += UserOnSigninStateChanged;
            // A free trial does not count as set up here, so a trial user still sees the paid
            // offering.
            SubscriptionSetup = _subscription.Status.IsActiveSubscriptionState() && !_subscription.FreeTrial;
            // Because && binds tighter than ||, the page is busy when it is not set up, a user is
            // signed in and the model reports setup in progress for that user; a saved sign-in
            // flag alone is also enough. The setter then overwrites that flag with the result.
            IsBusy = !SubscriptionSetup && _signInManager.CurrentUser != null && _subscription.SubscriptionSetupInProgress(_signInManager.CurrentUser.Id) || _subscriptionSignInStarted;
            SetupOffering();
            // Refreshes only for a paid subscription; RefreshSubscription then also loads the
            // trial flag and the remaining days.
            if (SubscriptionSetup)
            {
                RefreshSubscription();
            }
        }

        private void BeginSubscription(bool freeTrial)
        {
            IsBusy = true;
            _subscriptionSignInStarted = true;
            // The first delegate begins setup with the signed-in user's id once the secure
            // operation proceeds. The second delegate clears busy, which through the setter also
            // clears _subscriptionSignInStarted.
            _signInManager.PerformSecureOperation(delegate
            {
                _subscription.BeginSubscriptionSetup(_signInManager.CurrentUser.Id, freeTrial);
            }, delegate
            {
                IsBusy = false;
            }, false, false, true);
        }

        private void OnApplicationActivated(object sender, ApplicationStateActivateEventArgs e)
        {
            // Nothing is ended while signed out.
            if (_signInManager.CurrentUser != null)
            {
                _subscription.EndSubscriptionSetup(_signInManager.CurrentUser.Id);
            }
        }

        private void OnContinueCommand()
        {
            Navigation.GoBack(false);
        }

        private void OnFreeTrialAvailableChanged()
        {
            SetupOffering();
        }

        private void OnFreeTrialExpired()
        {
            _subscription.ShowFreeTrialExpiredMessage(OnFreeTrialMessageBoxResult);
        }

        private void OnFreeTrialMessageBoxResult(IAsyncResult ar)
        {
            // EndShow gives a nullable button index. Only index 0 starts a paid setup, dispatched
            // to the UI thread; null or any other index does nothing.
            int? pressedButton = _messageBox.EndShow(ar);
            if (pressedButton == 0)
            {
                ApplicationDispatcher.UiDispatch(delegate
                {
                    _subscription.BeginSubscriptionSetup(_signInManager.CurrentUser.Id, false);
                });
            }
        }

        private void OnHomeViewDataFetched(object sender, PanoramaEventArgs eventArgs)
        {
            // Handles only the first fetch after each navigation: the handler detaches itself,
            // then recomputes the offering with the fetched data.
            _panoramaModel.HomeViewFetched -= OnHomeViewDataFetched;
            SetupOffering();
        }

        private void OnMoreInfoCommand()
        {
            PhoneTasks.LaunchWebBrowser("http://help.example/support/musicpremium");
        }

        private void OnSubscribeCommand()
        {
            BeginSubscription(false);
        }

        private void OnSubscriptionChanged()
        {
            SetupOffering();
            RefreshSubscription();
        }

        private void RefreshSubscription()
        {
            // Unlike NavigatedToHook, a trial counts as set up here. The trial fields and busy are
            // updated only while the subscription is active; otherwise they keep their previous
            // values.
            SubscriptionSetup = _subscription.Status.IsActiveSubscriptionState();
            if (SubscriptionSetup)
            {
                FreeTrial = _subscription.FreeTrial;
                FreeTrialDays = _subscription.UpgradeRenewalDaysRemaining;
                IsBusy = false;
            }
        }

        private void OnSubscriptionSetupInProgressChanged(bool inProgress)
        {
            // Passes the model's progress straight to IsBusy, which also updates the sign-in flag.
            IsBusy = inProgress;
        }

        private void OnTryCommand()
        {
            BeginSubscription(true);
        }

        /// <summary>
        /// The price comes from the paid PremiumMixes offering, or 0 when there is none. A trial is
        /// offered only if a trial offering exists, no subscription is active and the model reports
        /// a trial available. The days come from that offering. Without a trial offering, the days
        /// keep their last value.
        /// </summary>
        private void SetupOffering()
        {
            PremiumOffering paidOffering = _settings.ClientOfferings.GetPremiumOfferingOfType(SubscriptionType.PremiumMixes, false);
            SubscriptionPrice = ((paidOffering == null) ? 0.0 : paidOffering.PriceValue);
            PremiumOffering trialOffering = _settings.ClientOfferings.GetPremiumOfferingOfType(SubscriptionType.PremiumMixes, true);
            if (trialOffering != null)
            {
                FreeTrialAvailable = !_subscription.Status.IsActiveSubscriptionState() && _subscription.FreeTrialAvailable;
                FreeTrialAvailableDays = trialOffering.MembershipDays;
                return;
            }
            FreeTrialAvailable = false;
        }

        private void UserOnSigninStateChanged(SignedInState state, bool territoryChangeForced)
        {
            // Same calculation as in NavigatedToHook but without the saved flag, so a sign-in
            // change recomputes busy from the model state alone.
            IsBusy = !SubscriptionSetup && _signInManager.CurrentUser != null && _subscription.SubscriptionSetupInProgress(_signInManager.CurrentUser.Id);
        }
    }
}
