namespace Nokia.Music.Private.Types.Advertising.Vast
{
    using System;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents a Vast Ad in a play session
    /// </summary>
    public class VastAd
    {
        /// <summary>
        /// Represents the supported ad type for this wrapper
        /// </summary>
        public const string Type = "vast";

        /// <summary>
        /// Represents the supported VAST version for this wrapper
        /// </summary>
        public const string SupportedVersion = "2.0";

        /// <summary>
        /// Initializes a new instance of the VastAd class with the provided creatives
        /// </summary>
        /// <param name="creatives">The creatives of this ad</param>
        internal VastAd(Creative[] creatives)
        {
            Creatives = creatives;
        }

        /// <summary>
        /// Prevent creation of this object without the use of the FromJToken method
        /// </summary>
        private VastAd()
        {
        }

        /// <summary>
        /// Gets the Id of this Vast Ad
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets an array of creatives that represent the various formats of this Ad
        /// that the client can choose from
        /// </summary>
        public Creative[] Creatives { get; private set; }

        /// <summary>
        /// Gets information about the system that delivered this ad
        /// </summary>
        public AdSystem AdSystem { get; private set; }

        /// <summary>
        /// Gets the url to call after completion to notify the Ad provider of an error
        /// </summary>
        public Uri ErrorUrl { get; private set; }

        /// <summary>
        /// Gets an array of urls that must be called before playback to notify the Ad provider of 
        /// an Impression
        /// </summary>
        public Uri[] ImpressionUris { get; private set; }

        /// <summary>
        /// Gets the original json from the service
        /// </summary>
        public string OriginalJson { get; private set; }

        /// <summary>
        /// Creates a valid VastAd from the provided JSON string
        /// </summary>
        /// <param name="vastAd">The unparsed json object that represents a Vast Ad</param>
        /// <returns>A valid Vast Ad</returns>
        public static VastAd FromJToken(JToken vastAd)
        {
            // Only the "vast" type at version "2.0" is accepted; any other type or version throws
            // instead of returning null.
            if (vastAd.Value<string>("type") == Type
                && vastAd.Value<string>("version") == SupportedVersion)
            {
                JObject jAd = vastAd.Value<JObject>("ad");
                // The ad must contain "ad" and "inline" objects, and each impression must have an
                // absolute "value" uri; the "impression" array is required.
                JObject jInline = jAd.Value<JObject>("inline");
                string error = jInline.Value<string>("error");
                return new VastAd
                {
                    Id = jAd.Value<string>("id"),
                    AdSystem = Types.Advertising.Vast.AdSystem.FromJToken(jInline.Value<JToken>("adsystem")),
                    Creatives = Creative.FromJArray(jInline.Value<JArray>("creatives")),
                    ErrorUrl = error != null ? new Uri(error, UriKind.Absolute) : null,
                    ImpressionUris = jInline.Value<JArray>("impression").Select(token => new Uri(token.Value<string>("value"), UriKind.Absolute)).ToArray(),
                    OriginalJson = vastAd.ToString(Formatting.None) 
                };
            }

            throw new InvalidOperationException("Invalid Vast ad supplied for parsing");
        }
    }
}
