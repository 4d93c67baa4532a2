/*
 * Reads the banner and overlay ad settings from one configuration node by asking
 * AdvertisingConfiguration for its "banner" and "overlay" children. The result is never null: a
 * null node or a missing child leaves the matching property null, so callers must test each
 * placement separately.
 */
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Config
{
    public class AdvertisingSettings
    {
        private const string BannerParameter = "banner";

        private const string OverlayParameter = "overlay";

        public AdvertisingConfiguration Banner { get; set; }

        public AdvertisingConfiguration Overlay { get; set; }

        public static AdvertisingSettings FromJToken(JToken item)
        {
            AdvertisingSettings advertisingSettings = new AdvertisingSettings();

            if (item != null)
            {
                advertisingSettings.Banner = AdvertisingConfiguration.FromJToken(BannerParameter, item);
                advertisingSettings.Overlay = AdvertisingConfiguration.FromJToken(OverlayParameter, item);
            }
            
            return advertisingSettings;
        }
    }
}
