/*
 * Parses non-linear VAST ads. FromJToken reads the three fields specific to this kind and then
 * lets CommonAd fill the shared fields using the "nonlinearclickthrough" key.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class NonLinearAd : CommonAd
    {
        private NonLinearAd()
        {
        }

        public bool MaintainAspectRatio { get; private set; }

        public TimeSpan MinSuggestedDuration { get; private set; }

        public bool Scalable { get; private set; }

        /// <summary>
        /// A missing array gives an empty array, and a null element gives a null entry.
        /// </summary>
        public static NonLinearAd[] FromJArray(JArray nonLinearAds)
        {
            if (nonLinearAds != null)
            {
                return nonLinearAds.Select<JToken, NonLinearAd>(NonLinearAd.FromJToken).ToArray();
            }

            return new NonLinearAd[0];
        }

        public static NonLinearAd FromJToken(JToken nonLinearAd)
        {
            if (nonLinearAd == null) return null;

            var ad = new NonLinearAd();

            ad.MaintainAspectRatio = nonLinearAd.Value<bool>("maintainaspectratio");
            // A missing "minsuggestedduration" key leaves TimeSpan.Zero, just as missing flags
            // leave false.
            ad.MinSuggestedDuration = nonLinearAd.Value<TimeSpan>("minsuggestedduration");
            ad.Scalable = nonLinearAd.Value<bool>("scalable");
            CommonAd.PopulateCommonFieldsFromJToken(ad, nonLinearAd, "nonlinearclickthrough");

            return ad;
        }
    }
}
