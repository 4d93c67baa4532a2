/*
 * Contract that downloads a collection by id and can cancel it. Completion and cancellation are
 * reported through separate events.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public interface IMarketplaceCollectionDownloader
    {
        event CollectionDownloadedEventHandler CollectionDownloaded;
        event AppsDownloadCanceledEventHandler AppsDownloadCanceled;

        void Download(string collectionID);
        void CancelDownload();
    }
}
