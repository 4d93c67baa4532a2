/*
 * Two-level priority, High or Low, that each download exposes.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public enum DownloadPriority
    {
        High,
        Low
    }
}
