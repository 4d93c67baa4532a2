/*
 * Supplies fixed JSON text fragments for the canned-response rules in HttpRequestProxyWrapper,
 * which find and replace text in the bodies of responses whose request URL contains
 * "/mix/sessions/". StartOfPlaylistItems and EndOfTrack are search targets. The other properties
 * are replacements, and each one begins with its own target text, so the matched text is kept and
 * ad entries land right after it. Each getter returns a constant literal, and the class shares no
 * state.
 */
namespace Nokia.Music.Features.Utilities.TestHelpers
{
    /// <summary>
    /// Responses used for testing.
    /// </summary>
    public static class HttpTestResponses
    {
        #region Public Properties

        /// <summary>
        /// Gets the start of playlist items with ad.
        /// </summary>
        public static string StartOfPlaylistItemsWithAd
        {
            get
            {
                // Replacement for StartOfPlaylistItems. It keeps the opening "items":[ and then
                // adds one array element before the original first item: type vast, version 2.0,
                // with ad data holding one linear audio creative, tracking events and a companion
                // banner with a static image resource. The trailing comma makes the original first
                // item the next element.
                return @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"",""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example"",""staticresource"":{""creativetype"":""image/jpeg"",""value"":""http://creative.example/ad-banner.jpg""}}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Gets the start of playlist items with ad no art.
        /// </summary>
        public static string StartOfPlaylistItemsWithAdNoArt
        {
            get
            {
                // Matches the fragment in StartOfPlaylistItemsWithAd except that the companion ad
                // has no staticresource, so the inserted ad carries no banner image.
                return
                    @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"",""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example""}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Gets the playlist with ad.
        /// </summary>
        public static string PlaylistWithAd
        {
            get
            {
                // Replacement for EndOfTrack. It repeats the track-ending text and then appends
                // the same ad element as StartOfPlaylistItemsWithAd, so the ad follows a track
                // rather than opening the list. String.Replace swaps every occurrence, so each
                // track ending in this exact text gets an ad after it.
                return
                    @"{""id"":""Track"",""name"":""Track""}},{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"",""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example"",""staticresource"":{""creativetype"":""image/jpeg"",""value"":""http://creative.example/ad-banner.jpg""}}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Gets the start of playlist items with empty ad.
        /// </summary>
        public static string StartOfPlaylistItemsWithEmptyAd
        {
            get
            {
                // Inserts only the shell of an ad: type vast and version 2.0, with empty creatives
                // and impression lists. The trailing comma keeps the original first item as the
                // next array element.
                return @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0""},";
            }
        }

        /// <summary>
        /// Gets the start of playlist items.
        /// </summary>
        public static string StartOfPlaylistItems
        {
            get
            {
                // Search target for the start-of-list rules. Matching is exact and ordinal, with
                // no whitespace allowed inside, and every occurrence is replaced. If a matched
                // URL's body lacks this text, the body keeps its text, but it is still returned as
                // a new 200 response with UTF-8 JSON content and the X-GarvaTo header.
                return @"""items"":[";
            }
        }

        /// <summary>
        /// Gets the end of track.
        /// </summary>
        public static string EndOfTrack
        {
            get
            {
                // Search target for the mid-playlist rule. It matches only bodies containing this
                // exact compact text, where a track object with id and name "Track" is followed by
                // one more closing brace and a comma.
                return @"{""id"":""Track"",""name"":""Track""}},";
            }
        }

        #endregion
    }
}
