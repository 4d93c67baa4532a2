using System;
using Nokia.Music.Internal;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types
{
    /// <summary>
    /// A link within a tweet
    /// </summary>
    public class TweetLink
    {
        /// <summary>
        /// The destination of the link
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// The full destination of the link. The destination might be rewritten into shorter urls if the length of url is limited
        /// </summary>
        public string FullUri { get; set; }

        /// <summary>
        /// The text of the link, which should be displayed in the link instead of the destination uri
        /// </summary>
        public string DisplayUri { get; set; }

        /// <summary>
        /// The settings parameter is unused and exists so the method fits the list converter
        /// delegate. Missing fields become null.
        /// </summary>
        internal static TweetLink FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            return new TweetLink()
            {
                Uri = token.Value<string>("uri"),
                FullUri = token.Value<string>("fulluri"),
                DisplayUri = token.Value<string>("displayuri"),
            };
        }
    }
}
