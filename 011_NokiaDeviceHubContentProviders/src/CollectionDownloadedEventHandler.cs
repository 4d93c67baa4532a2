/*
 * Delegate signature for events that pass CollectionDownloadedEventArgs to subscribers.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void CollectionDownloadedEventHandler(object sender, CollectionDownloadedEventArgs e);
}
