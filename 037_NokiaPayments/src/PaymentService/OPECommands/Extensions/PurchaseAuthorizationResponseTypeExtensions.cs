/*
 * Extracts downloadable content links from a purchase authorization response. The first product's
 * first delivery item holds UTF-8 JSON bytes. These are parsed into an acquire-product response
 * and copied into ContentLink objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Service.Media.Types.Purchase;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService.OPECommands.Extensions
{
    internal static class PurchaseAuthorizationResponseTypeExtensions
    {
        /// <summary>
        /// Parse Nokia MC content links
        /// </summary>
        public static IList<ContentLink> ToUriList(this PurchaseAuthorizationResponseType mediaResponse)
        {
            // A missing response, missing products or missing delivery information yields an empty
            // list. Decoding or parsing failures below yield null instead, so an empty result and
            // a null result mean different things.
            if (mediaResponse == null
                || mediaResponse.Products == null
            || mediaResponse.Products.Product[0].DeliveryInformation == null)
            {
                return new List<ContentLink>();
            }

            var list = new List<ContentLink>();

            // Content links are a byte array that contains a json object
            var contentLinkBytes = (byte[])mediaResponse.Products.Product[0].DeliveryInformation.Items[0];

            // Convert the byte array to a string
            string responseString;
            try
            {
                responseString = Encoding.UTF8.GetString(contentLinkBytes, 0, contentLinkBytes.Length);
            }
            catch (System.FormatException e)
            {
                return null;
            }

            // Parse the string to a JSON Object
            JObject rootObject;
            AcquireProductResponse responseObject;
            try 
            {
                 rootObject = JObject.Parse(responseString);
                // Transform the MC acquire response to Content Links
                 responseObject = AcquireProductResponse.Parse(rootObject);
                // A parsed response with no ContentLinks returns the empty list rather than null.
                if (responseObject.ContentLinks != null)
                {
                    // Each link's Uri, Id and Type are copied one-to-one, in the order of the
                    // parsed response.
                    list.AddRange(responseObject.ContentLinks.Select(contentLink => new ContentLink
                    {
                        Uri = contentLink.Uri,
                        Id = contentLink.Id,
                        Type = contentLink.Type
                    }));
                }
            }
            catch (JsonReaderException e)
            {
                return null;
            }
            catch (System.NullReferenceException e)
            {
                // A NullReferenceException raised while reading the parsed JSON is treated as a
                // parse failure and also returns null.
                return null;
            }

            return list;
        }
    }

}
