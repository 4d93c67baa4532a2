using System;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Payments.Products;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Initialise the video or song purchase, gets the price for the product
    /// </summary>
    public sealed class PaymentStateInitialiseMediaPurchase
        : PaymentStateBase
    {
        public override string Name
        {
            get { return "PaymentStateInitialiseMediaPurchase"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            await SetProductForPurchaseAsync().ConfigureAwait(false);

            return PaymentStateFactory.Create<PaymentStateMediaPurchaseDeterminePaymentMethod>();
        }

        /// <summary>
        /// When ProductForPurchase is not a Media, mediaProduct is null and that null is still
        /// written to PaymentStateFactory.ProductForPurchase below.
        /// </summary>
        private async Task SetProductForPurchaseAsync()
        {
            // we can't check for an exact type here as this is a wrapper for media data that must be enhanced with
            // price information. this same workflow is used for songs, albums and videos.
            var mediaProduct = ProductForPurchase as Media;

            // we dont always get tax inclusive pricing, lets fetch it from the music client API here and overwrite whatever we've
            // got from Pay.
            if (mediaProduct != null)
            {
                var product = await MusicClientFactory.Create().GetProductAsync(mediaProduct.Id).ConfigureAwait(false);

                // If the lookup returns nothing, the product keeps whatever price and details it
                // already had.
                if (product != null && product.Result != null)
                {
                    if (product.Result.Price != null)
                    {
                        // note: we compare null otherwise we will always overwrite Pay's price info.
                        mediaProduct.Price = product.Result.Price.Value;
                        mediaProduct.Currency = product.Result.Price.Currency;
                    }
                    // Tax inclusion is copied from the current product, so the price fetched here
                    // does not change that flag by itself.
                    mediaProduct.IncludesTax = ProductForPurchase.IncludesTax;

                    // the name and the thumbnail are needed for the initial info page
                    mediaProduct.Description = product.Result.Name;
                    mediaProduct.ProductImage = product.Result.Thumb200Uri;
                    // Album falls back to an empty string rather than null when there is no
                    // TakenFrom or its name is blank.
                    mediaProduct.Album = (product.Result.TakenFrom != null && !string.IsNullOrWhiteSpace(product.Result.TakenFrom.Name)) ? product.Result.TakenFrom.Name : string.Empty;

                    // Tracks replace any media items already on the product, even when the result
                    // has none.
                    mediaProduct.MediaItems = product.Result.Tracks;
                }
            }

            // Publishes the updated product so later states see the fetched price.
            PaymentStateFactory.ProductForPurchase = mediaProduct;
        }
    }
}
