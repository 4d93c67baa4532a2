/*
 * Updates or deletes the download notification for an offline mix.
 */
using Nokia.Music.Features.Types.Radio;

namespace Nokia.Music.Features.Offline
{
    public interface IOfflineDownloadNotifier
    {
        void UpdateOfflineDownloadNotification(OfflineMix offlineMix);
        void DeleteOfflineNotification(OfflineMix offlineMix);
    }
}
