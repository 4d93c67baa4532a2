using System;
using System.Collections.Generic;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types
{
    /// <summary>
    /// A tweet that matches a specific artist
    /// </summary>
    public class Tweet
    {
        /// <summary>
        /// The Twitter user that sent the tweet
        /// </summary>
        public Tweeter Tweeter { get; set; }

        /// <summary>
        /// If the tweet was retweeted, this is the twitter user that retweeted, otherwise null
        /// </summary>
        public Tweeter Retweeter { get; set; }

        /// <summary>
        /// The URL of the profile image of the Twitter user that sent the tweet
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// The date and time the tweet was sent
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// The tweet's unique identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The tweet itself
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// A collection of links contained within the tweet
        /// </summary>
        public List<TweetLink> TweetLinks { get; set; }

        /// <summary>
        /// Tweeter is read from the tweet object itself, not from a child object; the settings
        /// argument is not read.
        /// </summary>
        internal static Tweet FromJToken(JToken token, IMusicClientSettings settings)
        {
            Tweet tweet = new Tweet()
            {
                ImageUrl = token.Value<string>("imageurl"),
                DateTime = token.Value<DateTime>("datetime"),
                Id = token.Value<string>("id"),
                Text = token.Value<string>("text"),
                Tweeter = Nokia.Music.Types.Tweeter.FromJToken(token),
                TweetLinks = new List<TweetLink>(),
            };

            // Retweeter is left null when there is no "retweetedby" child.
            var child = token.SelectToken("retweetedby");
            if (child != null)
            {
                // if there is a retweeter
                tweet.Retweeter = Nokia.Music.Types.Tweeter.FromJToken(child);
            }

            // When there are no links, TweetLinks stays an empty list and never becomes null.
            var links = token.SelectToken("links");
            if (links != null)
            {
                tweet.TweetLinks = new ArrayJsonProcessor().ParseList<TweetLink>(links, null, TweetLink.FromJToken, null);
            }

            return tweet;
        }
    }
}
