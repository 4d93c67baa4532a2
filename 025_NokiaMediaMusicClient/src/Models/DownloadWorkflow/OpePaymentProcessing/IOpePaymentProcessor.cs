/*
 * Payment stage of the pipeline that is also notified when a purchase product response arrives.
 */
using Nokia.OPE.OpeUI.Models;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.OpePaymentProcessing
{
    public interface IOpePaymentProcessor : IProcessor
    {
        void NotifyPurchaseComplete(PurchaseProductResponse purchaseProductResponse);
    }
}
