/*
 * Delegate type for events that report a change in the image download count.
 */
namespace Nokia.DeviceHub.Utils
{
    public delegate void DownloadCountEventHandler(object sender, DownloadCountChangedEventArgs e);
}
