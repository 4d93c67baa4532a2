using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Terms
{
    /// <summary>
    /// The current terms and conditions: when they were issued and where they can be read.
    /// </summary>
    public sealed class TermsAndConditions
    {
        public DateTime Date { get; set; }

        public Uri Uri { get; set; }

        internal static TermsAndConditions FromJToken(JToken token, IMusicClientSettings settings)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new TermsAndConditions
            {
                Date = token.Value<DateTime?>("date") ?? DateTime.MinValue,
                Uri = ParseHelper.ParseUri(token.Value<string>("uri"))
            };
        }
    }
}
