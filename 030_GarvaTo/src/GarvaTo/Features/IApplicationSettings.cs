/*
 * User and app settings as read-write properties. They cover the accepted terms and privacy
 * version, prompts and messages already seen, first-run flags, location choices, streaming
 * quality, NPS counters, notification history and terms timestamps.
 */
using System.Collections.Generic;

namespace GarvaTo.Features
{
    public interface IApplicationSettings
    {
        int AcceptedTermsPrivacyVersion { get; set; }
        string DontPromptForUpdateOnVersion { get; set; }
        /// <summary>
        /// A nullable bool has three states, so an unset value (null) can be told apart from an
        /// explicit false.
        /// </summary>
        bool? AllowUsageData { get; set; }
        bool? SeenThumbsUpMessage { get; set; }
        bool? SeenThumbsDownMessage { get; set; }
        bool? AskedUseMyLocation { get; set; }
        bool? UseMyLocation { get; set; }
        bool? BeenThroughFTU { get; set; }
        bool? BeenThroughPlayMeFTU { get; set; }
        bool? HasTasteProfile { get; set; }
        bool? HasSignedOut { get; set; }
        bool UseHighQualityOverWiFi { get; set; }
        bool UseHighQualityOverCellular { get; set; }
        bool UseClipMode { get; set; }
        bool ReviewInStorePromptTrigger { get; set; }
        bool HasSeenReviewInStorePrompt { get; set; }
        bool HasShownPlayerHintBubble { get; set; }
        int NPSDelightsOfflineCount { get; set; }
        int NPSDelightsOnlinePlayCount { get; set; }
        bool NPSDelightsHasBeenShownPrompt { get; set; }
        bool HasOfflinedAMix { get; set; }
        int NotificationRegistrationControlHash { get; set; }
        string AcknowledgedExpiredTrial { get; set; }
        /// <summary>
        /// A list of notification user history entries stored as a whole property.
        /// </summary>
        IList<INotificationUserHistory> NotificationsUserHistoryEvents { get; set; }
        System.DateTime? TermsAndConditionsAcceptedTimestamp { get; set; }
        System.DateTime? TermsAndConditionsLatestIssuedTimestamp { get; set; }
        bool? SeenArtistLikeMessage { get; set; }
        bool? SeenArtistDislikeMessage { get; set; }
    }
}
