using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Config
{
    /// <summary>
    /// Whether the user's store allows unlimited on-demand playback, or how many tracks. A new instance (no
    /// configuration from the service) allows none.
    /// </summary>
    public class OnDemandSettings
    {
        public bool UnlimitedOnDemandAllowed { get; set; }

        /// <summary>
        /// Gets or sets how many tracks may be played on demand when not unlimited.
        /// </summary>
        public int MaxTracksAllowed { get; set; }

        public static OnDemandSettings FromJToken(JToken item)
        {
            OnDemandSettings settings = new OnDemandSettings();
            if (item != null && item.Type == JTokenType.Object)
            {
                settings.UnlimitedOnDemandAllowed = item.Value<bool?>("unlimited") ?? false;
                settings.MaxTracksAllowed = settings.UnlimitedOnDemandAllowed ? int.MaxValue : item.Value<int?>("limit") ?? 0;
            }

            return settings;
        }
    }
}
