/*
 * Checks by product id whether a store product is already downloaded. The optional action defaults
 * to null, and an AlreadyDownloaded flag sits beside it.
 */
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Store;
using System;

namespace Nokia.Media.MusicClient.Models.Store
{
    public interface IProductPurchaseModel
    {
        bool AlreadyDownloaded { get; }

        void PerformDownloadedCheck(string productId, System.Action action = null);
    }
}
