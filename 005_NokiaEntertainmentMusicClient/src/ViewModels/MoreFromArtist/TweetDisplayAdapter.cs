/*
 * Wraps a Tweet for display, passing its fields through null-guarded properties, turning its
 * timestamp into a relative age string and decoding HTML entities in its text.
 */
using System;
using System.Net;
using Nokia.Music.Private.Types;
using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist
{
    public sealed class TweetDisplayAdapter
    {
        private readonly Tweet _tweet;

        public TweetDisplayAdapter(Tweet tweet)
        {
            // The wrapped tweet is required, so every getter can read _tweet without a null check;
            // only Tweeter and Retweeter may be null.
            if (tweet == null)
            {
                throw new ArgumentNullException("tweet");
            }
            _tweet = tweet;
        }

        public string ImageUrl
        {
            get { return _tweet.ImageUrl; }
        }

        public string Name
        {
            // A missing tweeter yields empty strings for all three name properties rather than
            // null.
            get { return _tweet.Tweeter != null ? _tweet.Tweeter.Name : string.Empty; }
        }

        public string DisplayName
        {
            get { return _tweet.Tweeter != null ? _tweet.Tweeter.DisplayName : string.Empty; }
        }

        public string DisplayHandle
        {
            get { return _tweet.Tweeter != null ? _tweet.Tweeter.DisplayHandle : string.Empty; }
        }

        public bool IsReTweet
        {
            get { return _tweet.Retweeter != null; }
        }

        public string ReTweeter
        {
            get
            {
                // IsReTweet ensures Retweeter is non-null before its handle is read.
                if (!IsReTweet)
                {
                    return string.Empty;
                }
                return _tweet.Retweeter.DisplayHandle;
            }
        }

        public string TimeSinceTweet
        {
            get
            {
                // Year 1 is the year of default(DateTime), treated as an unset timestamp that
                // shows nothing.
                if (_tweet.DateTime.Year == 1)
                {
                    return string.Empty;
                }

                // Age is measured against ServerTime.UtcNow, and each branch truncates the
                // whole-unit total: 90 seconds gives TotalMinutes 1.5 and shows 1 minute, and 47
                // hours fails the hours test and shows 1 day.
                var dateDiff = ServerTime.UtcNow - _tweet.DateTime;
                if (dateDiff.TotalSeconds < 60)
                {
                    return string.Format(Translation.ArtistPageTweetSecondsAgo, (int)dateDiff.TotalSeconds);
                }

                if (dateDiff.TotalMinutes < 60)
                {
                    return string.Format(Translation.ArtistPageTweetMinutesAgo, (int)dateDiff.TotalMinutes);
                }

                if (dateDiff.TotalHours < 24)
                {
                    return string.Format(Translation.ArtistPageTweetHoursAgo, (int)dateDiff.TotalHours);
                }

                if (dateDiff.TotalDays < 30)
                {
                    return string.Format(Translation.ArtistPageTweetDaysAgo, (int)dateDiff.TotalDays);
                }

                // Tweets thirty days or older show day and abbreviated month in the current
                // culture, without a year.
                return String.Format("{0:dd MMM}", _tweet.DateTime);
            }
        }

        public string Id
        {
            get { return _tweet.Id; }
        }

        public string Text
        {
            // Post text arrives with HTML entities, so "&amp;" is shown as "&".
            get { return WebUtility.HtmlDecode(_tweet.Text); }
        }
    }
}
