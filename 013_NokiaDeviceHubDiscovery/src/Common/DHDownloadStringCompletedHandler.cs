/*
 * Signature of the wrapped download-completed event that DHWebClient raises.
 */
namespace Nokia.DeviceHub.Discovery.Common
{
    public delegate void DHDownloadStringCompletedEventHandler(object sender, DHDownloadStringCompletedEventArgs e);
}
