using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using System;
using System.Linq;

namespace Nokia.Music.Private.Types.Advertising
{
    public sealed class Ad
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public AdType Type { get; set; }

        /// <summary>
        /// Gets or sets the content URI.
        /// </summary>
        /// <value>
        /// The content URI.
        /// </value>
        public Uri ContentUri { get; set; }

        /// <summary>
        /// Gets or sets the click through URI.
        /// </summary>
        /// <value>
        /// The click through URI.
        /// </value>
        public Uri ClickThroughUri { get; set; }

        /// <summary>
        /// Gets or sets the tracking URI.
        /// </summary>
        /// <value>
        /// The tracking URI.
        /// </value>
        public Uri TrackingUri { get; set; }

        /// <summary>
        /// The addresses to call when the ad has been shown (an empty list when there are none).
        /// </summary>
        public System.Collections.Generic.List<Uri> ImpressionTrackers { get; set; }

        /// <summary>
        /// Creates from json token.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="settings">The settings.</param>
        internal static Ad FromJToken(JToken item, IMusicClientSettings settings)
        {
            // An unknown or missing type falls back to AdType.Unspecified instead of failing.
            var type = item.Value<string>("type");
            var adType = ParseHelper.ParseEnumOrDefault<AdType>(type, AdType.Unspecified);

            var contentUri = item.Value<string>("contenturi");
            Uri content;
            // A missing or non-absolute URI leaves the property null, so each link must be checked
            // before use.
            Uri.TryCreate(contentUri, UriKind.Absolute, out content);

            var clickThroughUri = item.Value<string>("clickthroughuri");
            Uri clickThrough;
            Uri.TryCreate(clickThroughUri, UriKind.Absolute, out clickThrough);

            var trackingUri = item.Value<string>("trackinguri");
            Uri tracking;
            Uri.TryCreate(trackingUri, UriKind.Absolute, out tracking);

            // The ad is built even when every URI failed to parse.
            var ad = new Ad
            {
                Type = adType,
                ContentUri = content,
                ClickThroughUri = clickThrough,
                TrackingUri = tracking,
                ImpressionTrackers = new System.Collections.Generic.List<Uri>()
            };

            var impressions = item["impressiontrackers"] as JArray;
            if (impressions != null)
            {
                foreach (var impression in impressions)
                {
                    Uri impressionUri;
                    if (Uri.TryCreate(impression.Value<string>(), UriKind.Absolute, out impressionUri))
                    {
                        ad.ImpressionTrackers.Add(impressionUri);
                    }
                }
            }

            return ad;
        }
    }
}
