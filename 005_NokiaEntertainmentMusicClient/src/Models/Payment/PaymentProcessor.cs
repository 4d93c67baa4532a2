/*
 * Runs the purchase of one product and starts downloading its content. TakePaymentAsync hides the
 * app bar and marks a purchase in progress. It then waits for the payment state model to complete
 * and begins the download only when the purchased item has content links.
 */
namespace Nokia.Entertainment.Music.Client.Models.Payment
{
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Utilities;
    using Nokia.Payments.Products;
    using Nokia.Payments.States;
    using Store;
    using System.Threading.Tasks;
    using Application;

    internal sealed class PaymentProcessor : NotifyPropertyChangedBase, IPaymentProcessor
    {
        private bool _purchaseInProgress;

        public PaymentProcessor(IDispatcher dispatch)
            : base(dispatch)
        {
        }

        [Inject]
        public IAppBarVisibility AppBarVisibility { private get; set; }

        [Inject]
        public IPaymentStateModel PaymentStateModel { get; set; }

        [Inject]
        public IStoreDownloadModel StoreDownloadModel { private get; set; }

        public bool PurchaseInProgress
        {
            get { return _purchaseInProgress; }
            // SetProperty is given the property name so that bindings on PurchaseInProgress are
            // notified of the change.
            private set { SetProperty(ref _purchaseInProgress, value, "PurchaseInProgress"); }
        }

        public async Task TakePaymentAsync(IPurchasableProduct product)
        {
            AppBarVisibility.Visible = false;
            PurchaseInProgress = true;
            var purchasedItem = await PaymentStateModel.ExecuteAsync(product);
            // A null result, or one without ProductContentLinks, skips the download.
            if ((purchasedItem != null) && (purchasedItem.ProductContentLinks != null))
            {
                await Task.WhenAll(StoreDownloadModel.BeginDownload(purchasedItem as Media));
            }
            // The flag is cleared only when both awaits complete without throwing.
            PurchaseInProgress = false;
        }
    }
}
