/*
 * Generic form of the offline notifier, taking a single item type T.
 */
namespace GarvaTo.Features.Offline
{
    public interface IOfflineDownloadNotifier<T>
    {
        void UpdateOfflineDownloadNotification(T item);
        void DeleteOfflineNotification(T item);
    }
}
