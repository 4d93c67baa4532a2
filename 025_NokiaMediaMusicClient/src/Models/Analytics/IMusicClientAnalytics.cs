/*
 * Analytics logging contract for the app: an Initialise call and many fire-and-forget Log methods
 * covering account sign-in, playback, downloads, navigation, purchases, deep links and tile
 * pinning. Two members return a Task: LogUserEvent and SendUserHistoryEvents. A settable
 * SubscriptionSource records which feature a subscription flow was reached from.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Types;
using Nokia.Service.Analytics;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Analytics
{
    /// <summary>
    /// Labels for the feature that led the user into a subscription flow, for example hitting the
    /// skip limit or asking for lyrics.
    /// </summary>
    public enum SubscriptionSource
    {
        Lyrics,
        Player,
        SkipLimit,
        AudioQuality,
        Settings,
        Offline
    }

    public interface IMusicClientAnalytics
    {
        /// <summary>
        /// Readable and writable, so callers can store the source before logging a later
        /// subscription event.
        /// </summary>
        SubscriptionSource SubscriptionSource { get; set; }

        void Initialise();

        /// <summary>
        /// Combines the account, the sign-in outcome, NMU settings and the subscription into one
        /// login record.
        /// </summary>
        void LogAccountLogin(IAccount user, SignedInState state, INmuSettings nmuSettings, ISubscriptionTemp subscription);

        void LogApplicationStatistics(int songCount, int offlineMixesCount);

        void LogArtistFavourited(string currentUri, bool isFavourited, string artistId = null, string eventSource = null);

        void LogDeeplink(string deeplinkUri);

        void LogDownloadComplete(DownloadWorkflow.IDownload download, DownloadWorkflow.IDownloadElement downloadElement);

        /// <summary>
        /// Logs an event directly.  In normal use this method should be removed and more semantic methods exposed.
        /// </summary>
        void LogEvent(IAnalyticsLogEvent analyticsLogEvent);

        void LogNavigation(string navigationUri, string src);

        void LogProductPurchase(string productId);

        void LogRadioStartupTime(TimeSpan timeTaken, bool initialTrackFromService, TagData tagData);

        void LogRadioUsage();

        void LogSelectedNotification(string gigUrl);
        
        void LogSkipLimitReached();

        void LogStationOfflined(Nokia.Music.Types.Mix station);

        void LogSubscriptionActivated(Guid id, bool freeTrial);

        /// <summary>
        /// This is only currently used to log autoroaming failures
        /// </summary>
        void LogTerritoryNotFound(String territory, Service.Media.ApiCommandStatusCode httpStatus, String httpStatusDescription, Uri requestUri);

        /// <summary>
        /// The sendEvent flag defaults to true, and the call can be awaited.
        /// </summary>
        Task LogUserEvent(UserEvent userEvent, bool sendEvent = true);

        Task SendUserHistoryEvents();

        /// <summary>
        /// Overloaded so the tile link can be passed as a string or as a Uri.
        /// </summary>
        void LogPinTile(string tileTitle, string tileUri);

        void LogPinTile(string tileTitle, Uri tileUri);
    }
}
