/*
 * Decides when to ask the user for feedback. It counts radio station plays in settings, whether
 * they come from the player's PlaylistChanged event or a direct call, and shows a dialog on every
 * fourth play while the package version is newer than the version stored as having received
 * feedback. Ok opens the feedback flyout. Not now stores the current version, which stops further
 * prompts for that version. The player subscription is made only when the player is injected, and
 * only if feedback is still needed then.
 */
using System;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;

namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    internal sealed class NetPromoterTriggerManager : INetPromoterTriggerManager
    {
        /// <summary>
        /// Example: play counts 4, 8 and 12 show the dialog, while 5 does not.
        /// </summary>
        private const int NewGarvaToStationPlaysTrigger = 4;
        private const string GarvaToPlaysKey = "GarvaToPlaysKey";
        public const string LastVersionFeedbackGivenOnKey = "LastVersionFeedbackGivenOnKey";

        private IPlayer _player;

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }

        [Inject]
        public IVersionModel VersionModel { private get; set; }               

        [Inject]
        public IPlayer Player
        {
            set
            {
                _player = value;

                // IsFeedbackRequiredForThisVersion reads VersionModel and SettingsService, so both
                // must be set before Player is assigned. If feedback was already recorded for this
                // version, playlist changes are never counted.
                if (_player != null && IsFeedbackRequiredForThisVersion())
                {
                    _player.PlaylistChanged += OnPlaylistChanged;
                }
            }
        }

        public Version LastVersionFeedbackGivenOn
        {
            get
            {
                string versionStored = SettingsService.Get<string>(LastVersionFeedbackGivenOnKey);
                return versionStored.FromString();
            }
            set
            {
                SettingsService.Save(LastVersionFeedbackGivenOnKey, value.ToString());
            }
        }

        public void NewRadioStationListenedTo()
        {           
            // The counter persists across sessions and is only ever incremented here.
            int garvaToPlays = SettingsService.Get<int>(GarvaToPlaysKey);
            garvaToPlays++;
            SettingsService.Save(GarvaToPlaysKey, garvaToPlays);

            ShowNagScreen(garvaToPlays);            
        }

        private void OnPlaylistChanged()
        {           
            NewRadioStationListenedTo();
        }

        public void ShowFeedbackSlideout()
        {
            SettingFlyouts.ShowFeedbackFlyout();
        }

        private bool IsFeedbackRequiredForThisVersion()
        {
            return VersionModel.PackageVersion > LastVersionFeedbackGivenOn;
        }

        /// <summary>
        /// The method is async void, so NewRadioStationListenedTo returns before the user answers
        /// the dialog.
        /// </summary>
        async private void ShowNagScreen(int garvaToPlays)
        {
            // The version is checked again because the subscription stays in place after Not now
            // records the version during the session.
            if (IsFeedbackRequiredForThisVersion() && (garvaToPlays % NewGarvaToStationPlaysTrigger) == 0)
            {
                await MessageDialog.ShowAsync(
                    Translation.NPSNagDialogContent,
                    Translation.NPSNagDialogTitle,
                    new MessageDialogCommand(MessageDialogCommandType.Ok, ShowFeedbackSlideout),
                    new MessageDialogCommand(MessageDialogCommandType.NotNow, AssignLastVersionFeedbackGivenOn)
                    );               
            }
        }

        /// <summary>
        /// Only the Not now choice records the version; choosing Ok opens the flyout without
        /// recording it, so prompts can recur.
        /// </summary>
        private void AssignLastVersionFeedbackGivenOn()
        {
            LastVersionFeedbackGivenOn = VersionModel.PackageVersion;
        }
    }
}
