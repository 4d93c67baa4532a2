/*
 * Enforces a per-period skip limit for skip-restricted playlists. It keeps the skip count and the
 * time of the period's first skip in the settings service. RegisterSkip counts skips only while
 * the current playlist provider is skip-restricted. IsSkipLimitReached resets the count once the
 * entitlement's period has passed since the first skip, then compares the count with the
 * entitlement's maximum. CanSkip wraps that check and shows the limit message once per period.
 * RegisterPlaylistChanged resets the count, and the message's upsell button opens the subscription
 * flyout.
 */
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Account.Entitlements;
using System;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.Models.Player
{
    internal sealed class SkipManager : ISkipManager
    {
        const string SettingFirstSkipKey = "FirstSkip";
        const string SettingSkipCount = "SkipCount";

        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }
        
        /// <summary>
        /// The setter stores 0 unless IsNokiaDevice, so elsewhere the count never grows and the
        /// limit is reached only when SkipLimit is 0 or below.
        /// </summary>
        int SkipsInCurrentSessionPeriod
        {
            get { return SettingsService.Get<int>(SettingSkipCount); }
            set { SettingsService.Save(SettingSkipCount, DeviceIdentifier.IsNokiaDevice ? value : 0); }
        }

        /// <summary>
        /// Persisted as a tick count; reading it back with new DateTime(long) gives a value whose
        /// Kind is Unspecified.
        /// </summary>
        public DateTime FirstSkip
        {
            get
            {
                var value = SettingsService.Get<long>(SettingFirstSkipKey);
                return new DateTime(value);
            }
            set { SettingsService.Save(SettingFirstSkipKey, value.Ticks); }
        }

        public bool HideMessage { get; set; }
        int SkipLimit { get { return UserEntitlements.SkipLimit.MaxAllowed; } }
        /// <summary>
        /// The cast truncates, so a 90-minute period becomes 1 hour.
        /// </summary>
        int SkipPeriodInHours { get { return (int)UserEntitlements.SkipLimit.SkipPeriod.TotalHours; } }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }
        [Inject]
        public ISettingsService SettingsService { private get; set; }
        [Inject]
        public IPlayer Player { private get; set; }
        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }
        [Inject]
        public ISubscription Subscription { private get; set; }
        [Inject]
        public ISettingFlyouts SettingFlyouts { private get; set; }
        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public void RegisterPlaylistChanged()
        {
            SkipsInCurrentSessionPeriod = 0;
        }

        public void RegisterSkip()
        {
            var playlistProvider = Player.CurrentPlaylistProvider;
            
            if (playlistProvider != null && playlistProvider.IsSkipRestricted)
            {
                // A zero count marks the start of a new period, so this skip's time becomes the
                // period start.
                if (SkipsInCurrentSessionPeriod == 0)
                {
                    FirstSkip = ServerTime.UtcNow;
                }

               SkipsInCurrentSessionPeriod++;
                // Logged only for restricted skips, using the store id of the item playing when
                // the skip is registered.
                MusicAnalytics.LogAction(AnalyticsEventType.RadioSkip, Player.CurrentPlaylistItem.StoreId, true);
            }
        }

        public bool IsSkipLimitReached
        {
            get
            {
                var playlistProvider = Player.CurrentPlaylistProvider;
                
                // Unlike CanSkip, a null provider is treated like a restricted one here, so the
                // period reset and count check still run.
                if (playlistProvider == null || playlistProvider.IsSkipRestricted)
                {
                    // With a limit of 6 and a 1-hour period, a first skip at 10:00 sets FirstSkip.
                    // After the sixth skip the limit holds until just after 11:00, when this
                    // resets the count to 0.
                    if (ServerTime.UtcNow > FirstSkip.AddHours(SkipPeriodInHours))
                    {
                        SkipsInCurrentSessionPeriod = 0;
                        // Clearing HideMessage lets the limit message appear again in the new
                        // period.
                        HideMessage = false;
                    }
                    return SkipsInCurrentSessionPeriod >= SkipLimit;
                }

                return false;
            }
        }
        public bool CanSkip
        {
            get
            {
                var playlistProvider = Player.CurrentPlaylistProvider;

                // Skipping is allowed if no playlist provider is set.
                if (playlistProvider == null || !playlistProvider.IsSkipRestricted)
                {
                    return true;
                }

                if (IsSkipLimitReached)
                {
                    // HideMessage makes the dialog appear once per period rather than on every
                    // blocked skip attempt.
                    if (!HideMessage)
                    {
                        ShowMessage();
                        HideMessage = true;
                    }
                    return false;
                }

                return true;
            }
        }

        public bool SupressSkipLimitMessage { get; set; }

		public void ShowMessage()
		{
			// Users eligible for a free trial get a free-trial button, others a find-out-more
			// button; both run ShowFlyout.
			var showFlyout = Subscription.Status.IsEligibleForFreeTrialState()
				? new MessageDialogCommand(MessageDialogCommandType.FreeTrial, ShowFlyout)
				: new MessageDialogCommand(MessageDialogCommandType.FindOutMore, ShowFlyout);

			MessageDialog.ShowAsync(
				string.Format(Translation.NowPlayingSkipLimitReachedMessage, SkipLimit),
				string.Empty,
				new[]
				{
					showFlyout,
					new MessageDialogCommand(MessageDialogCommandType.Close)
				});
        }

        void ShowFlyout()
        {
            // The promo-page analytics event is logged only for trial-eligible users, matching the
            // button they were shown.
            if (Subscription.Status.IsEligibleForFreeTrialState())
            {
                MusicAnalytics.LogAction(AnalyticsEventType.FreeTrialShowPromoPage);
            }

            SettingFlyouts.ShowNokiaMusicPlusFlyout(true, typeof(SkipManager), "ShowFlyout");
        }
    }
}
