/*
 * Folder names and numeric limits for offline mixes. Because they are const values, they are
 * compiled into each caller, so changing one means rebuilding those callers.
 */
namespace GarvaTo.Features.Offline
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
