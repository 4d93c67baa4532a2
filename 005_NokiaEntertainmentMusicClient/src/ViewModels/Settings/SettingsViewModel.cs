using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Models.Tasks;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;
using Windows.UI.ApplicationSettings;

namespace Nokia.Entertainment.Music.Client.ViewModels.Settings
{
    /// <summary>
    /// The app's entries in the settings charm: about, options (usage data), the premium
    /// subscription, feedback, help and support, and signing in or out (whichever applies when
    /// the pane opens).
    /// </summary>
    internal sealed class SettingsViewModel : ViewModelBase
    {
        private bool _registered;

        public SettingsViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public ILauncher Launcher { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public IDispatcher Dispatcher { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Adds the app's commands to the settings pane of the current view (once).
        /// </summary>
        public void RegisterHandlers()
        {
            if (_registered)
            {
                return;
            }

            _registered = true;
            SettingsPane.GetForCurrentView().CommandsRequested += OnCommandsRequested;
        }

        private void OnCommandsRequested(SettingsPane sender, SettingsPaneCommandsRequestedEventArgs args)
        {
            var commands = args.Request.ApplicationCommands;
            commands.Add(new SettingsCommand("About", Translation.SettingsAboutLink, command => SettingFlyouts.ShowAboutFlyout()));
            commands.Add(new SettingsCommand("Options", Translation.SettingsUsageData, command => SettingFlyouts.ShowOptionsFlyout()));
            commands.Add(new SettingsCommand("Subscription", Translation.NokiaMusicPlusHeading, command => SettingFlyouts.ShowNokiaMusicPlusFlyout(true, GetType())));
            commands.Add(new SettingsCommand("Feedback", Translation.SettingsFeedbackLink, command => SettingFlyouts.ShowFeedbackFlyout()));
            commands.Add(new SettingsCommand("Support", Translation.SettingsHelpAndSupportLink, async command => await Launcher.LaunchSupportAsync()));

            if (Account.AccountState == AccountState.FullAccount)
            {
                commands.Add(new SettingsCommand("SignOut", Translation.SettingsSignOutConfirmationMessageConfirmButton, async command => await SignOutAsync()));
            }
            else
            {
                commands.Add(new SettingsCommand("SignIn", Translation.SettingsSignInLink, async command => await SignInAsync()));
            }
        }

        private async Task SignInAsync()
        {
            var result = await Account.ToStateAsync(AccountStateRequirement.MustBeNokiaUser);
            Logger.Info(this, "Sign in: {0}", result != null ? result.Status.ToString() : "no result");
        }

        /// <summary>
        /// Asks first; confirming resets the account to the anonymous one.
        /// </summary>
        private async Task SignOutAsync()
        {
            await MessageDialog.ShowAsync(
                Translation.SettingsSignOutConfirmationMessageBody,
                string.Empty,
                new MessageDialogCommand(MessageDialogCommandType.SignOut, async () => await Account.ResetAsync()),
                new MessageDialogCommand(MessageDialogCommandType.Cancel));
        }
    }
}
