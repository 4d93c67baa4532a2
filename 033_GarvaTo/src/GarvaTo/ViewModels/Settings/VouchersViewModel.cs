/*
 * Backs the voucher page: the user signs in, enters a code and redeems it through the music
 * client, and a dialog reports the outcome. RedeemVoucher sets VoucherRedeemInProgress around the
 * service call and maps each redeem result to a translated message. Only a successful redeem
 * reloads the user config and offers navigation to the home screen. Sign-in goes through the
 * account service, and the authentication handler overrides and ResumeHookAsync keep IsSigningIn
 * and IsSignedIn in step. Every dialog goes through ShowDialogBox, which builds it under one lock.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Acquire;
using GarvaTo.ViewModels.Home;
using Nokia.Music;

namespace GarvaTo.ViewModels.Settings
{
    public class VouchersViewModel : BaseViewModel
    {
        private readonly IAccount _account;
        private readonly IUserConfig _userConfig;

        private string _voucherCode;
        private bool _isSignedIn;
        private bool _isSigningIn;
        private bool _voucherRedeemInProgress = false;

        /// <summary>
        /// Used to serialise showing dialogs.
        /// </summary>
        private readonly object _messageDisplayLock = new object();

        public VouchersViewModel(IAccount account, IUserConfig userConfig)
        {
            _account = account;
            _userConfig = userConfig;
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.VouchersPage; }
        }

        public string VoucherCode
        {
            get { return _voucherCode; }
            set { SetProperty(ref _voucherCode, value); }
        }

        public bool IsSignedIn
        {
            get { return _isSignedIn; }
            set { SetProperty(ref _isSignedIn, value); }
        }

        public bool IsSigningIn
        {
            get { return _isSigningIn; }
            set { SetProperty(ref _isSigningIn, value); }
        }

        public bool VoucherRedeemInProgress
        {
            get { return _voucherRedeemInProgress; }
            set { SetProperty(ref _voucherRedeemInProgress, value); }
        }

        public IAsyncMusicCommand RedeemVoucherCommand
        {
            // A new command is created on every read, so separate reads share no command state.
            get { return new AsyncCommand(RedeemVoucher); }
        }

        private async Task RedeemVoucher()
        {
            // A null code does nothing and leaves the progress flag untouched. Any other string,
            // including an empty one, is sent to the service.
            if (VoucherCode == null)
            {
                return;
            }

            // Both result paths below reset this flag before any dialog is shown.
            VoucherRedeemInProgress = true;

            var redeemVoucherResponse = await MusicClient.RedeemVoucherAsync(VoucherCode);
            if (redeemVoucherResponse.Succeeded)
            {
                VoucherRedeemInProgress = false;
                switch (redeemVoucherResponse.Result.Result)
                {
                    case RedeemVoucherResult.Success: // Success
                        /*Success! The user should now have the subscription benefits applied as per the Subscription Object returned. */
                        await _userConfig.LoadConfigAsync(true);

                        // Trial length in whole days, rounded by the "0" format. Example: an
                        // expiry 29 days and 14 hours after the start gives about 29.58 days,
                        // shown as 30.
                        var message = string.Format(Strings.Translation.C_SubDialogTrialWelcomeBody, (redeemVoucherResponse.Result.Subscription.Validity.Expires - redeemVoucherResponse.Result.Subscription.Validity.Starts).TotalDays.ToString("0"));

                        // Pressing the button navigates to the home screen; the other outcomes
                        // pass no action.
                        ShowDialogBox(Strings.Translation.C_SubDialogStartedButton, message,
                            Strings.Translation.C_SubDialogTrialWelcomeButton, result => this.ShowViewModel<HomescreenViewModel>());


                        break;
                    case RedeemVoucherResult.Expired: // Code Expired
                        ShowDialogBox(
                            Strings.Translation.C_VoucherExpiredDialogTitle,
                            Strings.Translation.C_VoucherExpiredDialogBody,
                            Strings.Translation.C_OkButton);
                        break;
                    case RedeemVoucherResult.NotFound: // Code Invalid
                        ShowDialogBox(
                            Strings.Translation.C_VoucherInvalidDialogTitle,
                            Strings.Translation.C_VoucherInvalidDialogBody,
                            Strings.Translation.C_FailedButton);
                        break;
                    case RedeemVoucherResult.AlreadyRedeemed: // Code Already Redeemed
                        ShowDialogBox(
                            Strings.Translation.C_VoucherRedeemedDialogTitle,
                            Strings.Translation.C_VoucherRedeemedDialogBody,
                            Strings.Translation.C_OkButton);
                        break;
                    case RedeemVoucherResult.RedemptionLimitExceeded: // Too many redemption attempts
                        ShowDialogBox(
                            Strings.Translation.C_VoucherTooManyDialogTitle,
                            Strings.Translation.C_VoucherTooManyDialogDialogBody,
                            Strings.Translation.C_OkButton);
                        break;

                    // Any other result value falls back to a general error dialog.
                    default:
                        ShowDialogBox(
                            Strings.Translation.C_VoucherGeneralErrorDialogTitle,
                            Strings.Translation.C_VoucherGeneralErrorDialogBody,
                            Strings.Translation.C_OkButton);
                        break;
                }
                return;
            }
            // Reached when the service call did not succeed; the flag is cleared and the error is
            // logged.
            VoucherRedeemInProgress = false;
            Logger.Error(this, "Unexpected response when redeeming voucher code: {0}", redeemVoucherResponse.Error);
            // Only a timeout, or a limited or unavailable network, gets a dialog tagged VVM1; any
            // other failure is only logged.
            if (redeemVoucherResponse.RequestTimedOut
                || redeemVoucherResponse.Error is NetworkLimitedException
                || redeemVoucherResponse.Error is NetworkUnavailableException)
            {
                MessageBoxService.ShowGarvaToError(ErrorState.ControlServiceUnavailable, "VVM1");
            }
        }

        public override Task ResumeHookAsync(Boolean suppressNavigation = false)
        {
            // Refreshes the sign-in flag from the account before the base resume logic runs.
            IsSignedIn = _account.AccountState == AccountState.SignedIn;
            return base.ResumeHookAsync(suppressNavigation);
        }

        public IAsyncMusicCommand SignInCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    IsSigningIn = true;
                    // Asks the account to become registered and signed in. Failure clears
                    // IsSigningIn through HandleAuthenticationFailure, and a finished success goes
                    // through HandleAuthenticationSuccess. An InProgress status leaves IsSigningIn
                    // true until one of those handlers is called later.
                    var authResult = await _account.ToStateAsync(AccountStateRequirement.RegisteredAndSignedIn);
                    if (authResult.IsFailure)
                    {
                        HandleAuthenticationFailure(authResult);
                    }
                    else if (authResult.Status != AuthStatus.InProgress)
                    {
                        HandleAuthenticationSuccess();
                    }
                });
            }
        }

        public override void HandleAuthenticationContinuationStart()
        {
            base.HandleAuthenticationContinuationStart();
            // Marks sign-in as running again when an authentication continuation begins.
            IsSigningIn = true;
        }

        public override void HandleAuthenticationSuccess()
        {
            // Reads the actual account state instead of assuming success means signed in, then
            // clears the busy flag before the base handler runs.
            IsSignedIn = _account.AccountState == AccountState.SignedIn;
            IsSigningIn = false;
            base.HandleAuthenticationSuccess();
        }

        public override void HandleAuthenticationFailure(AuthResult result)
        {
            IsSigningIn = false;
            base.HandleAuthenticationFailure(result);
        }

        private void ShowDialogBox(string messageTitle, string messageBody, string positiveButtonLabel, Action<MessageBoxResult> onAction = null)
        {
            // The lock lets only one caller at a time build and hand over a dialog. Every dialog
            // records VouchersOk as its positive navigation control.
            lock (_messageDisplayLock)
            {
                var messageBoxInfo = new MessageBoxInfo();
                messageBoxInfo.MessageTitle = messageTitle;
                messageBoxInfo.MessageBody = new[] { messageBody };
                messageBoxInfo.PositiveButtonAction = onAction;
                messageBoxInfo.PositiveButtonLabel = positiveButtonLabel;
                messageBoxInfo.PositiveNavigationControl = NavigationControl.VouchersOk;
                MessageBoxService.ShowDialog(messageBoxInfo);
            }
        }
    }
}
