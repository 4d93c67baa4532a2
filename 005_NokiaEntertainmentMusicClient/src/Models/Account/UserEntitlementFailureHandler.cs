using System;
using Windows.UI.ApplicationSettings;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using AccountStateRequirement = Nokia.Music.Features.Account.AccountStateRequirement;

namespace Nokia.Entertainment.Music.Client.Models.Account
{
    internal sealed class UserEntitlementFailureHandler : IUserEntitlementFailureHandler
    {
        #region Properties
        [Inject]
        public IMessageDialog MessageDialog { private get; set; }
        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }
        [Inject]
        public IAccount Account { private get; set; }
        [Inject]
        public IDispatcher Dispatcher { private get; set; }
        #endregion

        /// <summary>
        /// If this is executed, it means that the user does not have "music pass", or possibly
        /// they haven't been signed in. 
        /// - If they are not signed in, the app will prompt the user to sign in again.
        /// - If they are signed in but without music pass, they will see a message that lets
        /// them know that their trial has ended, and gives them a chance to jump to the
        /// "MyMusic Pass" flyout.
        /// 
        /// This method could, in theory, be called whenever an entitlement failure occurs,
        /// or at start up.
        /// </summary>
        async public void EntitlementFailure()
        {
            // The outcome of bringing the account into the state required by MustBeNokiaUser
            // decides the branch: true opens the settings pane, false shows the trial-ended
            // dialog.
            var signedIn = await Account.ToStateAsync(AccountStateRequirement.MustBeNokiaUser);
            if (signedIn)
            {
                // The settings pane belongs to the UI, so it is opened through the dispatcher.
                await Dispatcher.ToUi(() => SettingsPane.Show());
            }
            else
            {
                // Subscribe opens the subscription flyout, and Close has no action. The handler is
                // async void, so callers cannot await it, and exceptions here are not returned to
                // them.
                await MessageDialog.ShowAsync(
                    Translation.NokiaMusicPlusTrialEndedMessageBody,
                    string.Empty,
                    new MessageDialogCommand(
                        MessageDialogCommandType.Subscribe,
                        () => this.ShowFlyout()),
                    new MessageDialogCommand(
                        MessageDialogCommandType.Close));                  
            }
        }

        private void ShowFlyout()
        {
            // Passes false along with this type and method name as the caller context for the
            // flyout.
            SettingFlyouts.ShowNokiaMusicPlusFlyout(false, this.GetType(), "ShowFlyout");
        }
    }
}
