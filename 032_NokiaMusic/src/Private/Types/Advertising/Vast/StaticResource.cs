/*
 * Holds a VAST static resource's creative type and URL parsed from JSON. A null node gives null, a
 * missing value gives a null Url, and a relative value makes new Uri throw UriFormatException.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class StaticResource
    {
        private StaticResource() { }

        public string CreativeType { get; private set; }

        public Uri Url { get; private set; }

        public static StaticResource FromJToken(JToken resource)
        {
            if (resource == null) return null;

            var value = resource.Value<string>("value");

            return new StaticResource
            {
                CreativeType = resource.Value<string>("creativetype"),
                Url = value == null ? null : new Uri(value, UriKind.Absolute)
            };
        }
    }
}
