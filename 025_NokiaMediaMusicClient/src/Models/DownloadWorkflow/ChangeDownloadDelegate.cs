/*
 * Callback signature for processor events that pass a mutable download.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public delegate void ChangeDownloadDelegate(IChangeDownload download);
}
