/*
 * Buys a single media item in two steps. It first asks the music service to acquire the item, and
 * authorises the card only when that response says an OPE payment is required. If no payment is
 * required, the content links from the acquire response are stored directly. If payment is
 * required, the authorisation response is kept in PaymentResponse and, on success, its links are
 * turned into URIs. Either path reports success to the caller as a bool.
 */
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Service.Media.Types.Purchase;
using Nokia.Music.Types;
using Nokia.Payments.PaymentService;
using Nokia.Payments.PaymentService.OPECommands.Extensions;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.States;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Payments.Products
{
    public sealed class Media : PurchasableProductBase
    {
        /// <summary>
        /// Both constants are passed as the third and fourth arguments to AcquireProductAsync in
        /// Purchase.
        /// </summary>
        private const string OpeDevice = "opeDevice";
        private const string DownloadType = "permanentDownload";

        public string Id { get; private set; }
        public string Artist { get; set; }
        public string Album { get; set; }

        public Uri ProductImage { get; set; }

        public List<Nokia.Music.Types.Product> MediaItems { get; internal set; }

        /// <summary>
        /// Only the id and the tax flag are set here, but Purchase still forwards Price and
        /// Currency to the payment service.
        /// </summary>
        public Media(string productId, bool taxIncluded)
        {
            if (productId == null)
            {
                throw new ArgumentNullException("productId");
            }

            this.Id = productId;
            this.IncludesTax = taxIncluded;
        }

        internal override async Task<bool> Purchase(IPaymentStateFactory paymentStateFactory, CreditCard creditCard, string userId, string paymentProductId)
        {
            // The paymentProductId argument is not used here; authorisation uses the
            // PaymentProductId returned by this acquire call instead.
            Response<AcquireProductResponse> response = await paymentStateFactory.MusicClientFactory.Create().AcquireProductAsync(userId, this.Id, OpeDevice, DownloadType, null);
            if (response != null && response.Succeeded)
            {
                if (!response.Result.OpePaymentRequired)
                {
                    // Returns false and leaves ProductContentLinks unchanged when no links came
                    // back, even though no payment was needed.
                    if (response.Result.ContentLinks == null)
                    {
                        return false;
                    }

                    this.ProductContentLinks = response.Result.ContentLinks;
                    return true;
                }
                else
                {
                    IServiceResponse<PaymentAuthorizationResponseType> paymentAuthorizationResponseType = await paymentStateFactory.PaymentService.AuthorisePaymentAsync(creditCard, new Payments.Product(response.Result.PaymentProductId, this.Currency, this.Price, this.IncludesTax));
                    // Stored before the status check, so a failed authorisation can still be
                    // inspected afterwards.
                    this.PaymentResponse = paymentAuthorizationResponseType;

                    if (paymentAuthorizationResponseType != null && paymentAuthorizationResponseType.Status == CallState.OK)
                    {
                        this.ProductContentLinks = paymentAuthorizationResponseType.PurchaseAuthorizationResponse.ToUriList();
                    }

                    return paymentAuthorizationResponseType != null && paymentAuthorizationResponseType.Status == CallState.OK;
                }
            }

            // A null or unsuccessful acquire response ends here, before any card authorisation is
            // attempted.
            return false;
        }
    }
}
