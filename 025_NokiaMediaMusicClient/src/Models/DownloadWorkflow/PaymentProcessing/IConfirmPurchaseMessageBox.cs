/*
 * Asks the user to confirm a store purchase and reports back through an AsyncCallback.
 * PurchaseStatus lists three outcomes: success, error and cancelled.
 */
using Nokia.Service.Media.Types.Store;
using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing
{
    public interface IConfirmPurchaseMessageBox
    {
        void ConfirmPurchase(IStoreDownloadableItem storeItem, bool isNmuMode, AsyncCallback callback);
    }

    public enum PurchaseStatus {Success, Error, Cancelled }
}
