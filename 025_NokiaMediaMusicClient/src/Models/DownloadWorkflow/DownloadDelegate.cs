/*
 * Callback signature for pipeline events that pass the read-only download view.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public delegate void DownloadDelegate(IDownload download);
}
