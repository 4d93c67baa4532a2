/*
 * The kind of file a download element fetches: an image or a track.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public enum MediaType
    {
        Image,
        Track
    }
}
