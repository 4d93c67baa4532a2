/*
 * Shows the subscription offerings page and handles its actions. It lists the offerings from the
 * subscription manager, with a free placeholder entry placed first, and lets the user start a free
 * trial, buy a paid subscription or cancel the active one. Each action records a tracking control
 * and target id, then sets InProgress around the awaited call so the view can show a busy state.
 * While the page is resumed it listens for configuration updates and re-announces Offerings and
 * HasSubscription, and PauseHook detaches that listener, so resume and pause calls must be paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels.Payments
{
    public class SubscriptionsViewModel : BaseViewModel
    {
        private readonly IUserConfig _userConfig;
        private readonly ISubscriptionManager _subscriptionManager;
        private readonly ISubscriptionPurchaseModel _subscriptionPurchaseModel;
        private readonly IAccount _account;
        private readonly IPaymentProviders _paymentProviders;
        /// <summary>
        /// Created on the first read of SubscribeCommand and reused on every later read.
        /// </summary>
        private IAsyncMusicCommand<OfferingWrapper> _subscribeCommand;
        private bool _inProgress;

        /// <summary>
        /// Read through the manager each time, so every derived property reflects the most recently
        /// loaded subscriptions.
        /// </summary>
        private ISubscriptions Subscriptions => _subscriptionManager.Subscriptions;

      

        public SubscriptionsViewModel(ISubscriptionManager subscriptionManager, ISubscriptionPurchaseModel subscriptionPurchaseModel, IUserConfig userConfig, IAccount account, IPaymentProviders paymentProviders)
        {
            _subscriptionManager = subscriptionManager;
            _subscriptionPurchaseModel = subscriptionPurchaseModel;
            _userConfig = userConfig;
            _account = account;
            _paymentProviders = paymentProviders;
            _inProgress = false;
        }

        /// <summary>
        /// Rebuilt on each read rather than cached; OnConfigurationUpdated raises a change notice
        /// for it so bindings read it again.
        /// </summary>
        public List<OfferingWrapper> Offerings => BuildWrappedOfferingsList(Subscriptions);

        public Subscription ActiveSubscription => Subscriptions.ActiveSubscription;

        public bool InProgress
        {
            get
            {
                return _inProgress;
            }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => this.InProgress);
            }
        }

        /// <summary>
        /// When this is false, BuildWrappedOfferingsList marks the free placeholder as active only
        /// if no wrapped offering reports an active subscription.
        /// </summary>
        public bool HasSubscription => Subscriptions.ActiveSubscription != null;

        public IAsyncMusicCommand<OfferingWrapper> SubscribeCommand => _subscribeCommand ?? (_subscribeCommand = new AsyncCommand<OfferingWrapper>(DoSubscribeCommandAsync));

        public IAsyncMusicCommand<OfferingWrapper> AcquireFreeTrialCommand
        {
            get
            {
                return new AsyncCommand<OfferingWrapper>(async x => await OnAcquireFreeTrialCommand(x));
            }
        }

        async Task OnAcquireFreeTrialCommand(OfferingWrapper offering)
        {
            // A free trial has no package, so an empty package id goes into the tracking target
            // id.
            var targetId = SubscriptionManager.CompileTargetId(offering.Details.Id, string.Empty, isFreeTrial: true);
            RegisterSubscriptionPageButton(NavigationControl.PaymentsAcquireFreeTrial, targetId);

            // The finally block resets InProgress even if acquiring the trial throws.
            try
            {                
                InProgress = true;
                await _subscriptionManager.AcquireFreeTrial(offering);
            }
            finally
            {                
                InProgress = false;
            }
        }

        public MvxCommand CancelSubscriptionCommand => new MvxCommand(DoCancelSubscriptionNavigate);
        
        async Task DoSubscribeCommandAsync(OfferingWrapper offering)
        {
            var packageId = string.Empty;

            // With more than one package, the choice is made on the packages page, which is
            // reached only after sign-in. A failed or abandoned sign-in ends the command without
            // navigating. For example, two packages open the packages page, one package starts a
            // paid purchase, and zero packages do nothing.
            if (offering.Details.Packages.Count > 1)
            {
                try
                {
                    InProgress = true;
                    // Ensure we're signed in before we proceed to packages page
                    var result = await SignIn();
                    if (!result)
                        return;

                    // We have packages. Navigate to the packages page to prompt the user to choose one
                    InProgress = true;
                    // Only the offering id is passed as the navigation parameter.
                    ShowViewModel<SubscriptionPackagesViewModel>(new { offeringId = offering.Details.Id });
                }
                finally
                {
                    // Clears the busy flag both after navigation is requested and after the early
                    // return on a failed sign-in.
                    InProgress = false;
                }
            }
            else
            {
                // We have a single package. Get the package ID
                if (offering.Details.Packages.FirstOrDefault() != null)
                {
                    // With exactly one package, its id is used only in the tracking target id;
                    // AcquirePaidSubscription receives the whole offering.
                    packageId = offering.Details.Packages.FirstOrDefault().Id;

                    // Register the button press with the tracking system
                    var targetId = SubscriptionManager.CompileTargetId(offering.Details.Id, packageId, isFreeTrial: false);
                    RegisterSubscriptionPageButton(NavigationControl.PaymentsTryNow, targetId);

                    try
                    {
                        // Attempt to initiate the subscription
                        InProgress = true;
                        await _subscriptionManager.AcquirePaidSubscription(offering);
                    }
                    finally
                    {
                        InProgress = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at once unless the account is signed out. Otherwise it asks the account to
        /// reach the signed-in state with keep-me-signed-in set. On success it runs the success
        /// handling and reloads the configuration before returning true. Any other status returns
        /// false, and failure handling runs only when the result reports a failure.
        /// </summary>
        public async Task<bool> SignIn()
        {
            if (_account.AccountState == AccountState.SignedOut)
            {
                var result = await _account.ToStateAsync(AccountStateRequirement.SignedInAndKeepMeSignedIn);

                if (result.Status == AuthStatus.Success)
                {
                    HandleAuthenticationSuccess();
                    await _userConfig.LoadConfigAsync(false);
                }
                else
                {
                    if (result.IsFailure)
                    {
                        HandleAuthenticationFailure(result);
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Attached in ResumeHookAsync and detached in PauseHook, so it fires only while the page
        /// is resumed.
        /// </summary>
        void OnConfigurationUpdated(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Offerings);
            RaisePropertyChanged(() => HasSubscription);
        }

        public override void HandleAuthenticationSuccess()
        {
            base.HandleAuthenticationSuccess();

            // Clear the taste profile and sign out user states so we can re-navigate to proper places without them interfering
            ApplicationSettings.HasTasteProfile = null;
            ApplicationSettings.HasSignedOut = null;
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // The handler is attached before loading, so an update raised during this load is also
            // seen.
            _userConfig.ConfigurationUpdated += OnConfigurationUpdated;

            await _userConfig.LoadConfigAsync(false);
            await base.ResumeHookAsync(suppressNavigation);
        }

        public override void PauseHook()
        {
            // Without this removal, each resume would add one more handler and every update would
            // raise duplicate notices.
            _userConfig.ConfigurationUpdated -= OnConfigurationUpdated;
            base.PauseHook();
        }

        /// <summary>
        /// Wraps the given offerings, then inserts at index 0 a free placeholder built from
        /// translated strings, with no packages, features, trial or subscriptions. For example,
        /// with three wrapped offerings and none active, the count is 0, so the placeholder is
        /// marked active and the list holds four entries.
        /// </summary>
        public List<OfferingWrapper> BuildWrappedOfferingsList(ISubscriptions subscriptions)
        {
            var wrappedOfferings = subscriptions.Offerings.Wrap(Dispatcher, _paymentProviders);

            var defaultOffering = new OfferingWrapper(new Offering
            {
                FreeTrial = null,
                Subscriptions = null,
                ClientDescription = Strings.Translation.S_OfferingFreeDescription,
                ProductName = Strings.Translation.S_OfferingFreeName,
                Packages = null,
                Features = null
            }, null);

            // Set Default offering as active if no other offering is already an active subscription
            int activeOfferings = wrappedOfferings.Count(x => x.IsActiveSubscription);
            defaultOffering.IsDefaultOfferingActive = (activeOfferings == 0);

            wrappedOfferings.Insert(0, defaultOffering);

            return wrappedOfferings;
        }

        /// <summary>
        /// Reads ActiveOffering and ActiveSubscription without null checks, so it needs an active
        /// subscription to exist. The tracking target id uses the offering's trial availability as
        /// its free-trial flag.
        /// </summary>
        void DoCancelSubscriptionNavigate()
        {
            // Register the button press with the tracking system
            var targetId = SubscriptionManager.CompileTargetId(Subscriptions.ActiveOffering.Id, Subscriptions.ActiveSubscription.PackageId, Subscriptions.ActiveOffering.FreeTrial.Available);
            RegisterSubscriptionPageButton(NavigationControl.PaymentsCancelSubscription, targetId);

            MessageBoxService.ShowDialog(new MessageBoxInfo(Translation.C_SubDialogCancelConfirmHeading,
                                                       Translation.C_SubDialogCancelConfirmBody,
                                                       NavigationSubPage.PaymentsCancelSubscription)
            {
                NegativeButtonLabel = Translation.C_SubDialogCancelConfirmButtonStop,
                NegativeNavigationControl = NavigationControl.PaymentsCancelSubscriptionNegativeResponse,
                PositiveButtonLabel = Translation.C_SubDialogCancelConfirmButtonGo,
                PositiveButtonAction = async result =>
                    {                        
                        // The completion handler is attached before the cancel call, so InProgress
                        // stays true until a reloaded configuration shows the cancellation. When
                        // the call returns false, no reload is requested here.
                        _userConfig.ConfigurationUpdated += CompleteCancellation;                        
                        InProgress = true;

                        var success = await _subscriptionPurchaseModel.CancelSubscriptionAsync(Subscriptions.ActiveSubscription);
                        if (success)
                        {
                            await _userConfig.LoadConfigAsync(false);
                        }
                    },
                PositiveNavigationControl = NavigationControl.PaymentsCancelSubscriptionPositiveResponse,
                StayOnCurrentPage = true,
                TargetId = targetId
            });
        }

        void CompleteCancellation(object sender, EventArgs e)
        {
            // A missing subscription and a Cancelled one both count as finished. Any other status
            // leaves the handler attached and the busy flag set until a later update.
            if (ActiveSubscription == null || ActiveSubscription.Status == SubscriptionStatus.Cancelled)
            {                
                _userConfig.ConfigurationUpdated -= CompleteCancellation;
                InProgress = false;
            }
        }

        /// <summary>
        /// Records the control, then the target id, then the end point.
        /// </summary>
        void RegisterSubscriptionPageButton(NavigationControl control, string targetId)
        {

            NavigationAnalyticsCollector.RegisterControl(control);
            NavigationAnalyticsCollector.RegisterTargetId(targetId);
            NavigationAnalyticsCollector.RegisterEndPoint();
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.Subscriptions;
            }
        }
    }
}
