namespace Nokia.OPE.OpeUI.ViewModels
{
    using System.Linq;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models;
    using Nokia.OPE.OpeLib.RequestInfo;
    using Nokia.OPE.OpeUI.General;
    using Nokia.OPE.OpeUI.Localization;
    using Nokia.OPE.OpeUI.Models;

    /// <summary>
    /// Operator billing checkout: the product is charged to the phone bill with one purchase
    /// request. The purchase counts as completed only when the service authorized the payment.
    /// </summary>
    public class OBCheckoutViewModel : CheckoutViewModelBase
    {
        public override void NavigatedTo()
        {
            if (this.CurrentState == State.Loading && !this.IsBusy)
            {
                this.CurrentState = State.Normal;
            }
        }

        public override void PurchaseProduct()
        {
            if (this.IsBusy || this.ProductInfo == null)
            {
                return;
            }

            this.IsBusy = true;
            this.LoadingText = OpeLocalizationStrings.Loading_Paying;
            Kernel.Ope.PurchaseResponse += this.OnPurchaseResponse;
            var started = Kernel.Ope.RequestPurchase(new PurchaseRequestParams
            {
                ProductId = this.ProductInfo.PaymentProductId,
                Price = (decimal)this.ProductInfo.Price,
                PriceIncludesTax = this.ProductInfo.PriceIncludesTax,
                CurrencyCode = ParseCurrency(this.ProductInfo.CurrencyCode),
                IsSubscription = this.ProductInfo.IsSubscription
            });
            if (!started)
            {
                Kernel.Ope.PurchaseResponse -= this.OnPurchaseResponse;
                this.IsBusy = false;
            }
        }

        protected override void TryAgain()
        {
            this.CurrentState = State.Normal;
            this.PurchaseProduct();
        }

        private void OnPurchaseResponse(PurchaseResponse response, ResponseStatus status)
        {
            Kernel.Ope.PurchaseResponse -= this.OnPurchaseResponse;
            this.IsBusy = false;
            var authorized = response != null && response.Authorization != null && response.Authorization.Result == AuthorizationResult.OK;
            if (status == ResponseStatus.OK && authorized && response.Result == PurchaseResult.OK)
            {
                var product = response.Products == null || response.Products.Product == null ? null : response.Products.Product.FirstOrDefault();
                this.Complete(new PurchaseProductResponse
                {
                    Result = PurchaseProductResult.Completed,
                    TransactionId = response.Authorization.TransactionId,
                    DeliveryInformation = product == null ? null : product.DeliveryInformation
                });
                return;
            }

            this.PurchaseProductResponse = new PurchaseProductResponse
            {
                Result = status == ResponseStatus.SsoAuthError ? PurchaseProductResult.SsoAuthenticationError : PurchaseProductResult.Failed
            };
            this.ShowError(State.FullscreenTransientError, status, response == null ? null : response.ErrorTitle, response == null ? null : response.ErrorText);
        }
    }
}
