/*
 * Fixed JSON fragments that HttpRequestProxyWrapper rules search for in response bodies and put in
 * their place. None of them is a complete document. Each replacement fragment begins with exactly
 * the text it replaces and ends with a comma, so substituting it keeps the matched text and adds
 * one extra array element before whatever followed. Every getter returns the same literal on each
 * call.
 */
namespace GarvaTo.Features.Utilities.TestHelpers
{
    public static class HttpTestResponses
    {
        /// <summary>
        /// Opens the items array and puts one VAST 2.0 ad entry ahead of the original first item: a
        /// linear audio creative with five tracking events and one media file, plus a companion ad
        /// with a static JPEG image resource.
        /// </summary>
        public static string StartOfPlaylistItemsWithAd
        {
            get
            {
                return @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"","
                     + @"""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example"",""staticresource"":{""creativetype"":""image/jpeg"",""value"":""http://www.creative.example/wp-content/uploads/2011/05/sample-advert.jpg""}}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com/impression""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Same as StartOfPlaylistItemsWithAd, except that the companion ad has no staticresource,
        /// so the ad carries no image, and the impression URL differs.
        /// </summary>
        public static string StartOfPlaylistItemsWithAdNoArt
        {
            get
            {
                return @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"","
                     + @"""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example""}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Begins with exactly the EndOfTrack text and then the ad entry, so replacing EndOfTrack
        /// with it keeps each matching track and inserts an ad right after it; because the replace
        /// is global, a body with three such tracks gains three ads.
        /// </summary>
        public static string PlaylistWithAd
        {
            get
            {
                return
                    @"{""id"":""Track"",""name"":""Track""}},{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0"",""ad"":{""id"":""AdswizzAd12046"",""inline"":{""extensions"":[{""type"":""AdServer"",""adcontext"":{""value"":""fHA6MjE3MA==""}}],""creatives"":[{""sequence"":""1"",""id"":""12046"",""linear"":{""trackingevents"":[{""event"":""start"",""value"":""http://tracking.com""},{""event"":""firstQuartile"",""value"":""http://tracking.com""},{""event"":""midpoint"",""value"":""http://tracking.com""},{""event"":""thirdQuartile"",""value"":""http://tracking.com""},{""event"":""complete"",""value"":""http://tracking.com""}],""mediafiles"":[{""type"":""audio/mpeg"","
                    + @"""height"":""0"",""width"":""29910"",""bitrate"":""256000"",""delivery"":""progressive"",""value"":""http://audio.example/blank-mp3-files/20sec.mp3""}],""videoclicks"":{""customclick"":[{""id"":""12046"",""value"":""http://www.advertiser.example""}]},""duration"":""00:00:06""}},{""sequence"":""1"",""companionads"":[{""height"":""250"",""width"":""300"",""id"":""12047"",""trackingevents"":[{""event"":""creativeView"",""value"":""http://tracking.com""}],""companionclickthrough"":""http://www.advertiser.example"",""staticresource"":{""creativetype"":""image/jpeg"",""value"":""http://www.creative.example/wp-content/uploads/2011/05/sample-advert.jpg""}}]}],""impression"":[{""id"":""12046"",""value"":""http://tracking.com""}],""description"":""Super 8"",""adtitle"":""Super 8"",""adsystem"":{""value"":""Adswizz""}}}},";
            }
        }

        /// <summary>
        /// Opens the items array with a VAST 2.0 entry whose creatives and impressions are empty,
        /// placed before the original first item.
        /// </summary>
        public static string StartOfPlaylistItemsWithEmptyAd
        {
            get
            {
                return
                    @"""items"":[{""ad"":{""inline"":{""creatives"":[],""impression"":[]}},""type"":""vast"",""version"":""2.0""},";
            }
        }

        /// <summary>
        /// Search text for the rules that insert at the start: the opening of the items array, so
        /// those rules add their entry as the new first element; every such opening in the body
        /// matches, so a body with two items arrays gets an entry in each.
        /// </summary>
        public static string StartOfPlaylistItems
        {
            get
            {
                return @"""items"":[";
            }
        }

        /// <summary>
        /// Search text for AUDIO_AD_MIDDLE: the end of an item whose nested object has id and name
        /// Track, followed directly by a comma; the same item followed by ] or by whitespace does
        /// not match.
        /// </summary>
        public static string EndOfTrack
        {
            get
            {
                return @"{""id"":""Track"",""name"":""Track""}},";
            }

        }
    }
}
