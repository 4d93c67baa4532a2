/*
 * Redeems a voucher code typed by the user or supplied by a deep link. Submitting checks the
 * network and an in-progress guard, starts the page's progress indicator and runs a secure sign-in
 * operation whose first callback calls RedeemVoucher. OnRedeemVoucherCommandCompleted routes the
 * response either to an error message or to OnSuccess, which acts by subscription type. Each of
 * these outcomes ends with EndReedeemVoucher, which stops the indicator and aborts the secure
 * operation. The typed code survives deactivation through a serialised file that
 * ResumeFromTombstone reads back and deletes. The deep-link flag changes where cancel and success
 * navigate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Acquire;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public class RedeemVoucherViewModel : MusicViewModelBase
    {
        /// <summary>
        /// File name for the code saved on deactivation; it is deleted on closing, on resume, and
        /// on deactivation with an empty code.
        /// </summary>
        private const string VoucherCodeSaveName = "VoucherCode.dat";
        private IApplicationState _applicationState;
        private bool _initialised;
        private string _voucherCode;
        private string _voucherErrorText;
        /// <summary>
        /// Set only by Initialise; it decides whether finishing goes to the main page, replacing
        /// the current entry, or back to the previous page.
        /// </summary>
        private bool _voucherRedeemedByDeeplink;

        /// <summary>
        /// Initializes a new instance of the <see cref="RedeemVoucherViewModel" /> class.
        /// </summary>
        public RedeemVoucherViewModel()
        {
            CancelCommand = new DelegateCommand(OnCancelCommand);
            SubmitCommand = new DelegateCommand(OnSubmitCommand);
            VoucherHelp = new DelegateCommand(OnVoucherHelp);
        }

        /// <summary>
        /// Write-only and settable once: a second assignment throws, so the event handlers are
        /// never attached twice. The handlers detach themselves, so each fires at most once.
        /// </summary>
        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {
                if (_applicationState != null)
                {
                    throw new InvalidOperationException("This should only be set via dependency injection once.");
                }

                _applicationState = value;

                _applicationState.Closing += OnApplicationClosing;
                _applicationState.Deactivated += OnApplicationDeactivated;
            }
        }

        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }

        [Inject]
        public INokiaAccountProxy NokiaAccountProxy { private get; set; }

        [Inject]
        public IPhoneTasks PhoneTasks { get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        [Inject]
        public ISignInManager SignInManager { protected get; set; }

        [Inject]
        public IStoreSettings StoreSettings { protected get; set; }

        [Inject]
        public ISubscriptionTemp Subscription { get; set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// True whenever the error text is anything other than the empty string; VoucherErrorText
        /// raises this change too because it is derived from it.
        /// </summary>
        public bool DisplayErrorText
        {
            get { return VoucherErrorText != String.Empty; }
        }

        public bool Initialised
        {
            get { return _initialised; }
        }

        /// <summary>
        /// Shows the renewals-voucher link only when the store reports DRM-based unlimited
        /// downloads.
        /// </summary>
        public bool NmuRenewalsVoucherLinkVisible
        {
            get { return StoreSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.Drm; }
        }

        public ICommand SubmitCommand { get; private set; }

        public string VoucherCode
        {
            get { return _voucherCode; }
            set
            {
                if (_voucherCode != value)
                {
                    _voucherCode = value;
                    RaisePropertyChanged("VoucherCode");
                }
            }
        }

        public string VoucherErrorText
        {
            get { return _voucherErrorText; }
            set
            {
                if (value != _voucherErrorText)
                {
                    _voucherErrorText = value;
                    RaisePropertyChanged("VoucherErrorText");
                    RaisePropertyChanged("DisplayErrorText");
                }
            }
        }

        public ICommand VoucherHelp { get; private set; }

        /// <summary>
        /// Detaches the application events and ends any redemption in progress.
        /// </summary>
        public void CleanUpViewModelState()
        {
            _applicationState.Closing -= OnApplicationClosing;
            _applicationState.Deactivated -= OnApplicationDeactivated;
            EndReedeemVoucher();
        }

        public void EndReedeemVoucher()
        {
            ApplicationScopeProgressIndicator.End(this);
            SignInManager.AbortSecureOperation();
        }

        /// <summary>
        /// A null, empty or whitespace id is ignored, leaving manual entry with Initialised false.
        /// A real id fills the code, marks the deep-link path and initialises the account proxy.
        /// </summary>
        public void Initialise(string voucherId)
        {
            if (!String.IsNullOrWhiteSpace(voucherId))
            {
                VoucherCode = voucherId;
                _voucherRedeemedByDeeplink = true;
                _initialised = true;

                NokiaAccountProxy.Initialise(false);
            }
        }

        /// <summary>
        /// Only a deep-linked redemption is abandoned here, returning to the main page; a manually
        /// entered one is left as it is.
        /// </summary>
        public void NavigateAwayAfterFastResume()
        {
            if (_voucherRedeemedByDeeplink)
            {
                EndReedeemVoucher();
                Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
            }
        }

        public void OnSuccess(Response<RedeemVoucherResponse> redeemVoucherResponse)
        {
            // Check if the voucher redemption returned a new subscription
            Nokia.Music.Private.Types.Account.Subscription subscription = (redeemVoucherResponse == null) ? null : redeemVoucherResponse.Result.Subscription;

            if (subscription != null)
            {
                switch (subscription.Type)
                {
                    // Adds the voucher's credit to the sign-in manager's running estimate, then
                    // replaces the current page with the confirmation page on the UI thread.
                    case SubscriptionType.Credit:
                        // Redeemed a credit voucher
                        SignInManager.CreditEstimate += subscription.CreditValue;
                        ApplicationDispatcher.UiDispatch(
                            () =>
                                Navigation.NavigateToAndReplace(
                                    "/Pages/Settings/VoucherRedeemed.xaml"));
                        break;
                    case SubscriptionType.UnlimitedMusic:
                        // Redeemed a renewal voucher
                        // No need to check if subscription is new or not, as the screen will change anyway if phone is not signed in
                        if (_voucherRedeemedByDeeplink)
                        {
                            // On the deep-link path the page heads to the main page. Otherwise the
                            // premium page replaces it after the subscription is stored.
                            OnReadyToClose(null);
                        }

                        // Stores the redeemed subscription whichever path was taken.
                        Subscription.UpdateActiveOrCancelledSubscription(subscription);

                        if (!_voucherRedeemedByDeeplink)
                        {
                            ApplicationDispatcher.UiDispatch(
                                () =>
                                    Navigation.NavigateToAndReplace("/Pages/Premium/Premium.xaml?InitPayment={0}"));
                        }
                            // Used to reset the page backstack
                        break;
                    case SubscriptionType.RadioPlusUnlimited:
                        // Redeemed a customer care voucher.
                        // Store new subscription. Only activate or merge check requires a sign in with the NokiaAccountProxy.
                        SignInManager.NmuSettings.ParseSubscription(subscription);

                        // A parsed subscription that has already expired is reported as an
                        // already-redeemed voucher instead of being announced.
                        if (SignInManager.NmuSettings.HasSubscriptionExpired == false)
                        {
                            string[] buttons = {Resource.MessageBoxOkButton};
                            // Days left are measured against the server's clock and rounded up, so
                            // 29.2 days shows as 30 and any partial day counts as one.
                            TimeSpan remainingTimeSpan = subscription.Validity.ExpiryDay - NokiaAccountProxy.ServerUtcTime;
                            int remainingDays = (int) Math.Ceiling(remainingTimeSpan.TotalDays);

                            var sb = new System.Text.StringBuilder();
                            sb.AppendLine(Resource.NmuActivatedOrMergeMessageBoxInfo1);
                            sb.AppendLine();
                            sb.AppendLine(string.Format(Resource.NmuActivateOrMergeMessageBoxSubscriptionLength,
                                remainingDays));
                            sb.AppendLine();
                            sb.AppendLine(Resource.NmuActivatedMessageBoxInfo2);

                            // The box is shown on the UI thread; closing it runs OnReadyToClose,
                            // which navigates away.
                            ApplicationDispatcher.UiDispatch(
                                () =>
                                    MessageBox.BeginShow(Resource.NmuActivatedOrMergeMessageBoxHeader, sb.ToString(),
                                        buttons,
                                        0,
                                        OnReadyToClose, null));
                        }
                        else
                        {
                            VoucherErrorText = Resource.VoucherRedeemAlreadyRedeemed;
                        }
                        break;
                }
            }
            else
            {
                // The API didn't return a subscription, so show the generic error message.
                GenericServiceError(null);
            }

            // Clean up after succesfull or failed voucher redemption
            EndReedeemVoucher();
        }

        /// <summary>
        /// Restores a saved code only when none is present, and deletes the save file in every case
        /// so a stale code cannot come back later. A failed read is logged and leaves the code
        /// unchanged.
        /// </summary>
        public void ResumeFromTombstone()
        {
            if (!String.IsNullOrEmpty(VoucherCode))
            {
                // This branch means that the view model has already been initialised
                Serialiser.TryDestroy(VoucherCodeSaveName);
                return;
            }

            try
            {
                VoucherCode = Serialiser.Deserialize<String>(VoucherCodeSaveName);
            }
            catch (Exception exception)
            {
                ClientLogger.LogAsync(exception, ClientLogCategory.KnownException);
            }
            finally
            {
                Serialiser.TryDestroy(VoucherCodeSaveName);
            }
        }

        /// <summary>
        /// Accepts credit, unlimited-music and radio-plus-unlimited vouchers; the awaited response
        /// goes straight to OnRedeemVoucherCommandCompleted, which requires it to be non-null.
        /// </summary>
        protected async Task RedeemVoucher(string voucherCode)
        {
            IMusicClient musicClient = MusicApiFactory.Create();
            var subscriptionTypes = new List<SubscriptionType>
                                    {
                                        SubscriptionType.Credit, 
                                        SubscriptionType.UnlimitedMusic, 
                                        SubscriptionType.RadioPlusUnlimited 
                                    };
            Response<RedeemVoucherResponse> redeemVoucherResponse =
                await musicClient.RedeemVoucherAsync(subscriptionTypes, voucherCode);

            OnRedeemVoucherCommandCompleted(redeemVoucherResponse);
        }

        /// <summary>
        /// A null error gives the generic message and listed errors get specific ones. The two
        /// used-voucher errors share one message, and any other value counts as an invalid PIN.
        /// </summary>
        private string GetVoucherErrorString(RedeemVoucherError? redeemVoucherError)
        {
            string errorText = Resource.VoucherRedeemGenericError;

            if (redeemVoucherError != null)
            {
                switch (redeemVoucherError)
                {
                    case RedeemVoucherError.VoucherInactive:
                        errorText = Resource.VoucherRedeemPinNotActive;
                        break;
                    case RedeemVoucherError.VoucherExpired:
                        errorText = Resource.VoucherRedeemExpiredPin;
                        break;
                    case RedeemVoucherError.WrongSubscriptionTerritory:
                        errorText = Resource.VoucherRedeemIncorrectTerritory;
                        break;
                    case RedeemVoucherError.VoucherUsedByYou:
                    case RedeemVoucherError.VoucherUsed:
                        errorText = Resource.VoucherRedeemAlreadyRedeemed;
                        break;
                    case RedeemVoucherError.AlreadySubscribed:
                        errorText = Resource.VoucherRedeemAlreadySubscribed;
                        break;
                    default:
                        errorText = Resource.VoucherRedeemInvalidPin;
                        break;
                }
            }

            return errorText;
        }

        /// <summary>
        /// Closing the application deletes the saved code, so a fresh launch starts empty.
        /// </summary>
        private void OnApplicationClosing()
        {
            _applicationState.Closing -= OnApplicationClosing;
            Serialiser.TryDestroy(VoucherCodeSaveName);
        }

        /// <summary>
        /// Deactivation saves a non-empty code for ResumeFromTombstone and otherwise removes any
        /// stale file.
        /// </summary>
        private void OnApplicationDeactivated()
        {
            _applicationState.Deactivated -= OnApplicationDeactivated;

            if (!String.IsNullOrEmpty(VoucherCode))
            {
                Serialiser.Serialise(VoucherCodeSaveName, VoucherCode);
            }
            else
            {
                Serialiser.TryDestroy(VoucherCodeSaveName);
            }
        }

        /// <summary>
        /// Cancel follows the same split as closing after success: the main page for a deep link,
        /// back otherwise.
        /// </summary>
        private void OnCancelCommand()
        {
            if (_voucherRedeemedByDeeplink)
            {
                Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
            }
            else
            {
                Navigation.GoBack(false);
            }
        }

        /// <summary>
        /// Also serves as the message-box completion callback, so it ignores result and dispatches
        /// to the UI thread before navigating.
        /// </summary>
        private void OnReadyToClose(IAsyncResult result)
        {
            ApplicationDispatcher.UiDispatch(() =>
            {
                if (_voucherRedeemedByDeeplink)
                {
                    Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
                }
                else
                {
                    ApplicationDispatcher.UiDispatch(() => Navigation.GoBack(false));
                }
            });
        }

        private void OnRedeemVoucherCommandCompleted(Response<RedeemVoucherResponse> redeemVoucherResponse)
        {
            // A null response is treated as misuse and throws, rather than being shown to the user
            // as an error.
            if (redeemVoucherResponse == null)
            {
                throw new InvalidOperationException(
                    "This method should only be used to handle completion of PurchaseRedeemSubscriptionCommand");
            }

            // There are three outcomes. Success with a subscription clears the error and hands
            // over to OnSuccess, which ends the redemption itself. Success without one maps the
            // server's error status to a message. Anything else shows the generic message.
            if (redeemVoucherResponse.Succeeded && redeemVoucherResponse.Result.Subscription != null)
            {
                // The API succeeded and returned a subscription, so nothing went wrong at the server and the voucher was redeemed.
                VoucherErrorText = String.Empty;
                OnSuccess(redeemVoucherResponse);
            }
            else if (redeemVoucherResponse.Succeeded && redeemVoucherResponse.Result.Subscription == null)
            {
                // The request succeeded, but no subscription item was returned.
                VoucherErrorText = GetVoucherErrorString(redeemVoucherResponse.Result.ErrorStatus);
                EndReedeemVoucher();
            }
            else
            {
                // All other wrong cases, eg. network errors, server errors etc. Show a generic error message to the user.
                VoucherErrorText = Resource.VoucherRedeemGenericError;
                EndReedeemVoucher(); // Ensure we set the ScopedProgressIndicator to off if we failed to get this as the full logic wont fire.
            }
        }

        private void OnSubmitCommand()
        {
            if (DeviceNetworkInformation.IsNetworkAvailable == false)
            {
                GenericNetworkUnavailableError();
                return;
            }

            // Ignores taps while a redemption is already running or when no code is entered, so
            // only one request is in flight.
            if (!ApplicationScopeProgressIndicator.IsInProgress(this)
                && !String.IsNullOrEmpty(VoucherCode))
            {
                ApplicationScopeProgressIndicator.Start(this);
                VoucherErrorText = String.Empty;
                // The first callback redeems the voucher; the second only ends the redemption,
                // stopping the indicator.
                SignInManager.PerformSecureOperation(
                    (state, forced) => RedeemVoucher(VoucherCode),
                    (state, forced) => EndReedeemVoucher(),
                    false,
                    false,
                    true);
            }
        }

        private void OnVoucherHelp()
        {
            PhoneTasks.LaunchWebBrowser("http://link.example/support/musicnmurenewals");
        }
    }
}
