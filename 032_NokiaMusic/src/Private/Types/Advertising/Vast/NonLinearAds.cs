/*
 * Wraps a creative's non-linear ads together with their tracking events. FromJToken does not
 * return null: for a missing node it returns an instance whose Ads and TrackingEvents are null,
 * while a present node with missing arrays gives empty arrays.
 */
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class NonLinearAds
    {
        private NonLinearAds() { }

        public NonLinearAd[] Ads { get; private set; }

        public TrackingEvent[] TrackingEvents { get; private set; }

        public static NonLinearAds FromJToken(JToken nonLinearAds)
        {
            var ads = new NonLinearAds();
            if (nonLinearAds != null)
            {
                ads.Ads = NonLinearAd.FromJArray(nonLinearAds.Value<JArray>("nonlinear"));
                ads.TrackingEvents = TrackingEvent.FromJArray(nonLinearAds.Value<JArray>("trackingevents"));
            }
            return ads;
        }
    }
}
