namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing.ProcessorBts
{
    /// <summary>
    /// The download pipeline's step that transfers a download's files with the phone's background
    /// transfer service.
    /// </summary>
    public interface IDownloadBtsProcessor : IDownloadProcessor
    {
    }
}
