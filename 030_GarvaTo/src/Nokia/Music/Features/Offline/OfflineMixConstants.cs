/*
 * Shared folder names and numeric settings for offline mixes. Each folder name ends with a slash,
 * and OfflineExpiryDays is a count of days.
 */
namespace Nokia.Music.Features.Offline
{
    public static class OfflineMixConstants
    {
        public const string TemporaryPlaybackDirectory = "TempTrackPlayback/";

        public const string TemporaryTrackDownloadFolder = "TempTrackDownload/";

        public const string TemporaryArtworkDownloadFolder = "TempArtworkDownload/";

        public const string OfflineTrackFolder = "OfflineTracks/";

        public const string OfflineArtworkFolder = "OfflineArtwork/";

        public const int OfflineExpiryDays = 30;

        public const int OfflineShowExpiryCountdown = 10;

        public const int OfflineStationSize = 50;
    }
}
