/*
 * Parses companion ads from VAST JSON. Each array element goes through FromJToken, which fills the
 * shared fields through CommonAd using the "companionclickthrough" key and then adds the ad's own
 * tracking events.
 */
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class CompanionAd : CommonAd
    {
        private CompanionAd() { }

        public TrackingEvent[] TrackingEvents { get; private set; }

        /// <summary>
        /// A missing array gives an empty array rather than null, while a null element inside the
        /// array stays null in the result.
        /// </summary>
        public static CompanionAd[] FromJArray(JArray companionAds)
        {
            if (companionAds != null)
            {
                return companionAds.Select<JToken, CompanionAd>(CompanionAd.FromJToken).ToArray();
            }

            return new CompanionAd[0];
        }

        /// <summary>
        /// Unpack the Companion ad
        /// </summary>
        public static CompanionAd FromJToken(JToken companionAd)
        {
            if (companionAd == null) return null;

            var ad = new CompanionAd();

            CommonAd.PopulateCommonFieldsFromJToken(ad, companionAd, "companionclickthrough");

            ad.TrackingEvents = TrackingEvent.FromJArray(companionAd.Value<JArray>("trackingevents"));
            
            return ad;
        }
    }
}
