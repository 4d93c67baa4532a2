/*
 * The two places a completed download can end up: My Music or offline radio.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public enum DownloadCompletionType
    {
        InMyMusic,
        InOfflineRadio
    }
}
