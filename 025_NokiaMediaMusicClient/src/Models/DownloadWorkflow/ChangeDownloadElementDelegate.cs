/*
 * Callback that reports one element of a mutable download, for example when it completes.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
   public delegate void ChangeDownloadElementDelegate(IChangeDownload download, IDownloadElement downloadElement);
}
