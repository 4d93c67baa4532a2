/*
 * Keeps the tablet app's user preferences and first-run flags, reading and writing them through
 * the settings service under the key constants below. Music analytics is the exception: it lives
 * on the analytics service. Every setter also logs an analytics action. Most flags are true as
 * soon as their key exists, whatever value was saved. SetUserFtuPreferences records first-run
 * consent once, saving the agreed version before the location and analytics choices.
 */
namespace Nokia.Entertainment.Music.Client.Models.Settings
{
    using Nokia.Entertainment.Music.Client.Logging;
    using Nokia.Entertainment.Music.Client.Models.Analytics;
    using Nokia.Entertainment.Music.Client.Models.Application;

    internal class ApplicationSettingsTablet : IApplicationSettingsTablet
    {
        private const string LockScreenKey = "SetLockScreen";
        private const string UserHasAgreedToFtuTermsKey = "UserHasAgreedToFtuTermsKey";
        private const string LocationPermittedKey = "LocationPermittedKey";
        private const string HasSeenRebrandNotificationKey = "HasSeenRebrandNotificationKey";
        private const string HasClosedAddFavouritesScreenWithSkipKey = "HasClosedAddFavouritesScreenWithSkipKey";
        private const string HasAcknowledgedPlayMeKey = "HasAcknowledgedPlayMeKey";
        private const string HasAcknowledgedThumbsUpKey = "HasAcknowledgedThumbsUpKey";
        private const string HasAcknowledgedThumbsDownKey = "HasAcknowledgedThumbsDownKey";

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IVersionModel Version { private get; set; }

        /// <summary>
        /// Not persisted through the settings service: it reads and writes the analytics service's
        /// Enabled flag, and the log entry carries the new value as text.
        /// </summary>
        public bool MusicAnalyticsEnabled
        {
            get
            {
                return this.MusicAnalytics.Enabled;
            }
            set
            {
                this.MusicAnalytics.Enabled = value;
                this.MusicAnalytics.LogAction(AnalyticsEventType.SetMusicAnalytics, value.ToString(), false);
            }
        }

        public bool HasAgreedToFtu
        {
            get
            {
                // Presence of the key decides the result, so any saved value, including false or
                // the version string written by SetHasAgreedToFtu, reads as true.
                return this.SettingsService.ContainsKey(UserHasAgreedToFtuTermsKey);
            }
            set
            {
                this.SettingsService.Save(UserHasAgreedToFtuTermsKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.UserHasAgreedToFtuTerms, null, false);
            }
        }

        public bool LocationAnalyticsEnabled
        {
            get
            {
                // Both conditions must hold: a stored true for the location key still reads as
                // false until the first-run key exists.
                return this.SettingsService.ContainsKey(UserHasAgreedToFtuTermsKey) && this.SettingsService.Get<bool>(LocationPermittedKey);
            }
            set
            {
                this.SettingsService.Save(LocationPermittedKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.SetLocationAnalytics, null, false);
            }
        }

        public bool HasSeenRebrandNotification
        {
            get
            {
                // Like the other flags tested with ContainsKey, this turns true once anything is
                // saved under the key.
                return this.SettingsService.ContainsKey(HasSeenRebrandNotificationKey);
            }
            set
            {
                this.SettingsService.Save(HasSeenRebrandNotificationKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.UserHasSeenRebrandNotification, null, false);
            }
        }

        public bool HasClosedAddFavouritesScreenWithSkip
        {
            get
            {
                return this.SettingsService.ContainsKey(HasClosedAddFavouritesScreenWithSkipKey);
            }
            set
            {
                this.SettingsService.Save(HasClosedAddFavouritesScreenWithSkipKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.HasClosedAddFavouritesScreenWithSkip, null, false);
            }
        }

        /// <summary>
        /// Shares its key with HasAgreedToFtu but stores the app version instead of a bool; that
        /// getter only checks that the key exists.
        /// </summary>
        public void SetHasAgreedToFtu(string version)
        {
            this.SettingsService.Save(UserHasAgreedToFtuTermsKey, version);
            this.MusicAnalytics.LogAction(AnalyticsEventType.UserHasAgreedToFtuTerms, null, false);
        }

        public bool SetLockScreenEnabled
        {
            get
            {
                // Unlike the ContainsKey flags, this reads the stored bool, so saving false turns
                // it off.
                return this.SettingsService.Get<bool>(LockScreenKey);
            }
            set
            {
                this.SettingsService.Save(LockScreenKey, value);
                // Passes the new value as the third logging argument, where the other setters pass
                // false.
                this.MusicAnalytics.LogAction(AnalyticsEventType.SetLockScreen, null, value);
            }
        }

        public bool HasAcknowledgedPlayMe
        {
            get
            {
                return this.SettingsService.ContainsKey(HasAcknowledgedPlayMeKey);
            }
            set
            {
                this.SettingsService.Save(HasAcknowledgedPlayMeKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.HasAcknowledgedPlayMe, null, false);
            }
        }

        public bool HasAcknowledgedThumbsUp
        {
            get
            {
                return this.SettingsService.ContainsKey(HasAcknowledgedThumbsUpKey);
            }
            set
            {
                this.SettingsService.Save(HasAcknowledgedThumbsUpKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.HasAcknowledgedThumbsUp, null, false);
            }
        }

        public bool HasAcknowledgedThumbsDown
        {
            get
            {
                return this.SettingsService.ContainsKey(HasAcknowledgedThumbsDownKey);
            }
            set
            {
                this.SettingsService.Save(HasAcknowledgedThumbsDownKey, value);
                this.MusicAnalytics.LogAction(AnalyticsEventType.HasAcknowledgedThumbsDown, null, false);
            }
        }

        public void SetUserFtuPreferences(bool allowPersonlisation, bool allowLocationTracking)
        {
            // Runs only on first agreement; once the first-run key exists, later calls change
            // nothing.
            if (!this.HasAgreedToFtu)
            {
                var versionString = this.Version.PackageVersion.ToString();
                Logger.Debug(this, "Assigning user agreed to version: {0}", versionString);
                // Saved first because the LocationAnalyticsEnabled getter reads false until this
                // key exists, so the location choice saved next reads back as given.
                this.SetHasAgreedToFtu(versionString);
                Logger.Debug(this, "Assigning LocationAnalyticsEnabled: {0}", allowLocationTracking);
                this.LocationAnalyticsEnabled = allowLocationTracking;
                Logger.Debug(this, "Assigning MusicAnalyticsEnabled on FTU to: {0}", allowPersonlisation);
                // Example: (true, false) stores the version, saves location as false and turns
                // analytics on, logging an action at each step.
                this.MusicAnalyticsEnabled = allowPersonlisation;
            }
        }
    }
}
