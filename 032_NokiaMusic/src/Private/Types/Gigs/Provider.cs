/*
 * Holds one gig ticket merchant's details, parsed from a JSON object by FromJToken, which copies
 * each field from its lowercase key. Links are kept as strings and become Uri objects only when
 * BuyLink or ImageUri is read.
 */
using System;
using Nokia.Music.Internal;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Gigs
{
    /// <summary>
    /// Provides information about merchants of gig tickets
    /// </summary>
    public class Provider
    {
        public string Name
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public bool IsPrimary
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public string BuyLinkString
        {
            get;
            set;
        }

        public bool IsBuyLinkMobileEnabled
        {
            get;
            set;
        }

        public string ImageUriString
        {
            get;
            set;
        }

        public bool IsSoldOut
        {
            get;
            set;
        }

        public string PriceRange
        {
            get;
            set;
        }

        public Uri BuyLink
        {
            get
            {
                // Builds a new Uri on every read, so a null or relative BuyLinkString makes the
                // constructor throw. Check the string first when the feed may leave it out.
                return new Uri(this.BuyLinkString, UriKind.Absolute);
            }
        }

        public Uri ImageUri
        {
            get
            {
                return new Uri(this.ImageUriString, UriKind.Absolute);
            }
        }

        /// <summary>
        /// Missing keys give defaults through Value&lt;T&gt;: null for the strings and false for
        /// the flags. An absent "soldout" therefore reads as not sold out.
        /// </summary>
        internal static Provider FromJToken(JToken item, IMusicClientSettings settings = null)
        {
            return new Provider()
            {
                Name = item.Value<string>("name"),
                Phone = item.Value<string>("phone"),
                Type = item.Value<string>("type"),
                IsPrimary = item.Value<bool>("primary"),
                BuyLinkString = item.Value<string>("buylink"),
                IsBuyLinkMobileEnabled = item.Value<bool>("buylinkmobileenabled"),
                ImageUriString = item.Value<string>("imageuri"),
                PriceRange = item.Value<string>("pricerange"),
                IsSoldOut = item.Value<bool>("soldout")
            };
        }
    }
}
