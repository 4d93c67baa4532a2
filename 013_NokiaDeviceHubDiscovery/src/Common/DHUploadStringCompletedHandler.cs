/*
 * Signature of the wrapped upload-completed event that DHWebClient raises.
 */
namespace Nokia.DeviceHub.Discovery.Common
{
    public delegate void DHUploadStringCompletedEventHandler(object sender, DHUploadStringCompletedEventArgs e);
}
