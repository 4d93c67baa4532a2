/*
 * Parses one VAST creative, which groups an ad id with its companion ads, linear ad and non-linear
 * ads. Each part is read by its own type's parser from the matching JSON key.
 */
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class Creative
    {
        internal Creative(Linear linear)
        {
            this.Linear = linear;
        }

        private Creative() { }

        public string AdId { get; private set; }

        public CompanionAd[] CompanionAds { get; private set; }

        public Linear Linear { get; private set; }

        public NonLinearAds NonLinearsAds { get; private set; }

        /// <summary>
        /// A missing array gives an empty array, and a null element gives a null entry.
        /// </summary>
        public static Creative[] FromJArray(JArray creatives)
        {
            if (creatives != null)
            {
                return creatives.Select<JToken, Creative>(Creative.FromJToken).ToArray();
            }

            return new Creative[0];
        }

        public static Creative FromJToken(JToken creative)
        {
            if (creative != null)
            {
                // When a key is missing the parts differ: Linear is null, CompanionAds is an empty
                // array, and NonLinearsAds is an object whose Ads and TrackingEvents are null.
                return new Creative
                {
                    AdId = creative.Value<string>("adid"),
                    CompanionAds = CompanionAd.FromJArray(creative.Value<JArray>("companionads")),
                    Linear = Vast.Linear.FromJToken(creative.Value<JToken>("linear")),
                    NonLinearsAds = NonLinearAds.FromJToken(creative.Value<JToken>("nonlinearads"))
                };
            }

            return null;
        }
    }
}
