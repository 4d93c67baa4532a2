/*
 * Holds user preference flags for analytics, first-run agreement, the lock screen and acknowledged
 * prompts, plus two setter methods. SetHasAgreedToFtu takes a version string, and
 * SetUserFtuPreferences takes two choices in one call.
 */
namespace Nokia.Entertainment.Music.Client.Models.Settings
{
    internal interface IApplicationSettingsTablet
    {
        bool MusicAnalyticsEnabled { get; set; }

        bool LocationAnalyticsEnabled { get; set; }

        bool HasAgreedToFtu { get; set; }

        bool SetLockScreenEnabled { get; set; }

        bool HasSeenRebrandNotification { get; set; }
        bool HasClosedAddFavouritesScreenWithSkip { get; set; }

        bool HasAcknowledgedPlayMe { get; set; }

        bool HasAcknowledgedThumbsUp { get; set; }

        bool HasAcknowledgedThumbsDown { get; set; }

        void SetHasAgreedToFtu(string version);

        void SetUserFtuPreferences(bool allowPersonlisation, bool allowLocationTracking);
    }
}
