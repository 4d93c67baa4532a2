/*
 * Base view model for subscription screens: it reads paid offerings and free trials from the
 * subscriptions source, derives tier-availability flags from them, and runs the paid-subscription
 * and free-trial flows. A paid purchase signs the user in and hands the offering to the purchase
 * model, but the outcome comes back through that model's events, so AddEvents must be called
 * before subscribing and RemoveEvents later detaches the same four handlers. Every flow shares the
 * InProgress busy flag, which the handlers clear before navigating to the completed or failed
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Cirrious.MvvmCross.ViewModels;

using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Features.Extensions;
using SubscriptionType = Nokia.Music.Private.Types.Account.SubscriptionType;

namespace GarvaTo.ViewModels.Payments
{
    public class SubscriptionBaseViewModel : BaseViewModel
    {
        private readonly IClientDetails _clientDetails;
        private readonly IClientSettings _clientSettings;
        private readonly IUserConfig _userConfig;
        private readonly ISubscriptionFreeTrial _subscriptionFreeTrial;
        private readonly ISubscriptionPurchaseModel _subscriptionPurchaseModel;
        private readonly ISubscriptions _subscriptions;
        private readonly IAccount _account;
        /// <summary>
        /// Created on first read of SubscribeCommand and reused afterwards.
        /// </summary>
        private IAsyncMusicCommand<Offering> _subscribeCommand;

        /// <summary>
        /// Busy flag shared by the purchase flow, the free-trial flow and the purchase-model event
        /// handlers.
        /// </summary>
        private bool _inProgress;

        protected ISubscriptionPurchaseModel SubscriptionPurchaseModel
        {
            get { return _subscriptionPurchaseModel; }
        }

        protected IUserConfig UserConfig
        {
            get
            {
                return _userConfig;
            }
        }

        public SubscriptionBaseViewModel(ISubscriptionPurchaseModel subscriptionPurchaseModel,
                                         IClientDetails clientDetails,
                                         IUserConfig userConfig,
                                         ISubscriptionFreeTrial subscriptionFreeTrial,
                                         ISubscriptions subscriptions,
                                         IAccount account,
                                         IClientSettings clientSettings)
        {
            _subscriptionPurchaseModel = subscriptionPurchaseModel;
            _clientDetails = clientDetails;
            _userConfig = userConfig;
            _subscriptionFreeTrial = subscriptionFreeTrial;
            _subscriptions = subscriptions;
            _account = account;
            _inProgress = false;
            _clientSettings = clientSettings;
        }

        public IEnumerable<Offering> Offerings
        {
            get { return _subscriptions.Offerings; }
        }

        public IEnumerable<Offering> FreeTrials
        {
            get { return _subscriptions.FreeTrials; }
        } 

        /// <summary>
        /// True when RadioPlusAccess appears among either the paid offerings or the free trials.
        /// </summary>
        public bool MidTierAvailable
        {
            get
            {
                return Offerings.AnySafe(x => x.Type == SubscriptionType.RadioPlusAccess) ||
                    FreeTrials.AnySafe(x => x.Type == SubscriptionType.RadioPlusAccess);
            }
        }

        public bool FreeMidTierAvailable
        {
            get
            {
                return FreeTrials.AnySafe(x => x.Type == SubscriptionType.RadioPlusAccess);
            }
        }

        public Offering MidTier
        {
            get
            {
                // Null when no paid offering has the RadioPlusAccess type, even if a free trial of
                // that type exists.
                return Offerings.FirstOrDefault(x => x.Type == SubscriptionType.RadioPlusAccess);
            }
        }

        public Offering FreeMidTier
        {
            get
            {
                return FreeTrials.FirstOrDefault(x => x.Type == SubscriptionType.RadioPlusAccess);
            }
        }

        public bool PremiumTierAvailable
        {
            get
            {
                return Offerings.AnySafe(x => x.Type == SubscriptionType.RadioPlusUnlimited) ||
                    FreeTrials.AnySafe(x => x.Type == SubscriptionType.RadioPlusUnlimited);
            }
        }

        public bool MidTierOrPremiumTierAvailable
        {
            get { return MidTierAvailable || PremiumTierAvailable; }
        }

        public bool InProgress
        {
            get
            {
                return _inProgress;
            }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => InProgress);
            }
        }

        public IAsyncMusicCommand<Offering> SubscribeCommand
        {
            get
            {
                // Built lazily and cached, so every binding that reads the property gets the same
                // command instance.
                _subscribeCommand = _subscribeCommand ?? new AsyncCommand<Offering>(DoSubscribeCommandAsync);
                return _subscribeCommand;
            }
        }

        public ICommand UnlimitedSubscriptionNavigateCommand
        {
            get
            {
                // A new command is created on each read of this property.
                return new MvxCommand(() =>
                {
                    ShowViewModel<UnlimitedSubscriptionViewModel>();
                });
            }
        }

        public IAsyncMusicCommand<Offering> AcquireFreeTrialCommand
        {
            get
            {
                // A new command is created on each read of this property, unlike SubscribeCommand.
                return new AsyncCommand<Offering>(async x => await OnAcquireFreeTrialCommand(x));
            }
        }

        private async Task OnAcquireFreeTrialCommand(Offering offering)
        {
            // Cleared during sign-in and set only once the user is signed in, so a refused sign-in
            // leaves the flag false.
            InProgress = false;

            if (await SignIn())
            {
                InProgress = true;

                var status = await _subscriptionFreeTrial.AcquireFreeTrialAsync(offering);
                // The optional status is treated as an HTTP-style code: 204 counts as success,
                // while 404 or a missing value counts as failure.
                var success = status.HasValue && (int)status.Value >= 200 && (int)status.Value < 300;

                if (success)
                {
                    //Update config
                    await _userConfig.LoadConfigAsync();

                    ShowViewModel<PurchaseCompletedViewModel>();
                }
                else
                {
                    ShowViewModel<PurchaseFailedViewModel>();
                }

                InProgress = false;
            }
        }

        /// <summary>
        /// Must be called before SubscribeCommand runs, or the purchase outcome never clears
        /// InProgress or navigates.
        /// </summary>
        public virtual void AddEvents()
        {
            _subscriptionPurchaseModel.InAppProductPurchased += OnPurchaseCompletedAsync;
            _subscriptionPurchaseModel.InAppProductPurchaseFailed += OnPurchaseFailedAsync; 
            _subscriptionPurchaseModel.InAppPurchaseProcessingError += OnProcessingErrorAsync; 
            _subscriptionPurchaseModel.InAppProductPurchaseUserCanceled += OnPurchaseCancelledAsync;
        }

        public virtual void RemoveEvents()
        {
            _subscriptionPurchaseModel.InAppProductPurchased -= OnPurchaseCompletedAsync;
            _subscriptionPurchaseModel.InAppProductPurchaseFailed -= OnPurchaseFailedAsync;
            _subscriptionPurchaseModel.InAppPurchaseProcessingError -= OnProcessingErrorAsync;
            _subscriptionPurchaseModel.InAppProductPurchaseUserCanceled -= OnPurchaseCancelledAsync;
        }

        private void OnPurchaseCompletedAsync()
        {
            InProgress = false;
            ShowViewModel<PurchaseCompletedViewModel>();
        }

        private void OnPurchaseFailedAsync()
        {
            InProgress = false;
            ShowViewModel<PurchaseFailedViewModel>();
        }

        /// <summary>
        /// Processing errors lead to the same failed screen as a failed purchase.
        /// </summary>
        private void OnProcessingErrorAsync(string error)
        {
            InProgress = false;
            ShowViewModel<PurchaseFailedViewModel>();
        }

        private void OnPurchaseCancelledAsync()
        {
            // Cancelling only clears the busy flag and stays on the current screen.
            InProgress = false;
        }

        private async Task DoSubscribeCommandAsync(Offering arg)
        {
            // Set before sign-in so the UI shows busy during authentication as well as during the
            // purchase.
            InProgress = true;

            if (await SignIn())
            {
                InProgress = true;

                // An accepted request leaves InProgress true; it is cleared later by whichever
                // purchase-model event fires.
                bool accepted = await _subscriptionPurchaseModel.AcquireSubscriptionAsync(arg, _clientSettings.CountryCode.ToLowerInvariant(), _clientDetails.Platform, DeviceDetails.Mnc);

                if (!accepted)
                {
                    // A rejected request raises no event here, so the failure handler is called
                    // directly to clear the flag and show the failed screen.
                    OnPurchaseFailedAsync();
                }
            }
            else
            {
                InProgress = false;
            }
        }

        /// <summary>
        /// Only a SignedIn account goes through a silent ToStateAsync call; in any other account
        /// state the method returns true at once, without any call.
        /// </summary>
        public async Task<bool> SignIn()
        {
            if (_account.AccountState == AccountState.SignedIn)
            {
                // On success, authentication handling runs and configuration is reloaded before
                // returning true. A non-success result returns false, and
                // HandleAuthenticationFailure runs only when the result is marked as a failure.
                AuthResult result = await _account.ToStateAsync(AccountStateRequirement.Silent);
                if (result.Status == AuthStatus.Success)
                {
                    HandleAuthenticationSuccess();
                    await _userConfig.LoadConfigAsync();
                    return true;
                }
                
                if (result.IsFailure)
                {
                    HandleAuthenticationFailure(result);
                }
                return false;
            }
            return true;
        }
 
        public override void HandleAuthenticationSuccess()
        {
            base.HandleAuthenticationSuccess();
            // After the base success handling, both application settings are reset to null.
            ApplicationSettings.HasTasteProfile = null;
            ApplicationSettings.HasSignedOut = null;
        }
    }
}
