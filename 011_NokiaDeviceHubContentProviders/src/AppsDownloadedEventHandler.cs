/*
 * Delegate signature for events that pass AppsDownloadedEventArgs to subscribers.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    public delegate void AppsDownloadedEventHandler(object sender, AppsDownloadedEventArgs e);
}
