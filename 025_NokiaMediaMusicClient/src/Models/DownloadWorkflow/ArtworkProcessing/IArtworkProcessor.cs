namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.ArtworkProcessing
{
    /// <summary>
    /// The download pipeline's step that fetches a download's cover art.
    /// </summary>
    public interface IArtworkProcessor : IProcessor
    {
    }
}
