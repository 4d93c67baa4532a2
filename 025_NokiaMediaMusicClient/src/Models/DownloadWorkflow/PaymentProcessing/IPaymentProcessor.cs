namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing
{
    /// <summary>
    /// The download pipeline's step that acquires (pays for) a product before it is downloaded.
    /// </summary>
    public interface IPaymentProcessor : IProcessor
    {
    }
}
