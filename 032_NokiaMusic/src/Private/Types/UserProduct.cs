/*
 * A product in the user's collection. The product itself is parsed by Product.FromJToken, and the
 * "usagehistory" array then supplies the date added and the re-download count.
 */
using System;

using Newtonsoft.Json.Linq;
using Nokia.Music.Types;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Types
{
    public sealed class UserProduct
    {
        public Product InnerProduct { get; private set; }

        public int ReDownloads { get; private set; }

        public DateTime DateAdded { get; private set; }

        internal static UserProduct FromJToken(JToken json, IMusicClientSettings settings)
        {
            // The settings go only to the product parser.
            var userProduct = new UserProduct { InnerProduct = Product.FromJToken(json, settings) };

            ParseUsageHistory(userProduct, json);

            return userProduct;
        }

        private static void ParseUsageHistory(UserProduct userProduct, JToken json)
        {
            var usageHistory = json.Value<JArray>("usagehistory");

            // Each history entry overwrites the values from the one before, so the last entry in
            // the array is what remains.
            foreach (var history in usageHistory)
            {
                userProduct.DateAdded = history.Value<DateTime>("dateadded");
                userProduct.ReDownloads = history.Value<int>("redownloads");
            }
        }
    }
}
