using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// The full-length tracks a device with the unlimited service may stream.
    /// </summary>
    public sealed class StreamingProducts
    {
        public StreamingProducts(IList<Product> products)
        {
            this.Products = products;
        }

        public IList<Product> Products { get; private set; }
    }

    public static class StreamingAcquisition
    {
        /// <summary>
        /// Acquires each product for streaming on this device (unlimited service, by the device's IMEI): the product
        /// with the stream address the service gave. A product the service wants paid for first (no content link,
        /// payment required) fails the whole request, as does any failed acquisition.
        /// </summary>
        public static async Task<Response<StreamingProducts>> AcquireProductForStreamingAsync(this IMusicClient client, IList<string> productIds, string imei)
        {
            var products = new List<Product>();
            foreach (var productId in productIds)
            {
                var acquired = await client.AcquireProductAsync(productId, "unlimited", "stream", imei, null).ConfigureAwait(false);
                if (!acquired.Succeeded)
                {
                    return new Response<StreamingProducts>(acquired.StatusCode, acquired.Error, null, null);
                }

                var link = acquired.Result != null && acquired.Result.ContentLinks != null ? acquired.Result.ContentLinks.FirstOrDefault() : null;
                if (acquired.Result == null || acquired.Result.OpePaymentRequired || link == null || string.IsNullOrEmpty(link.Uri))
                {
                    return new Response<StreamingProducts>(HttpStatusCode.PaymentRequired,
                        new ApiCallFailedException(HttpStatusCode.PaymentRequired), null, null);
                }

                var product = await client.GetProductAsync(productId).ConfigureAwait(false);
                if (!product.Succeeded)
                {
                    return new Response<StreamingProducts>(product.StatusCode, product.Error, null, null);
                }

                product.Result.StandardSource = new Uri(link.Uri, UriKind.Absolute);
                products.Add(product.Result);
            }

            return new Response<StreamingProducts>(HttpStatusCode.OK, new StreamingProducts(products), null);
        }
    }
}
