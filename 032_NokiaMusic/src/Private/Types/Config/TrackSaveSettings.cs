using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Config
{
    /// <summary>
    /// How many tracks the user's store lets them save to their collection: unlimited, or at most
    /// MaxTracksAllowed. A new instance (no configuration from the service) allows none.
    /// </summary>
    public class TrackSaveSettings
    {
        public bool UnlimitedTrackSaveAllowed { get; set; }

        public int MaxTracksAllowed { get; set; }

        public static TrackSaveSettings FromJToken(JToken item)
        {
            TrackSaveSettings settings = new TrackSaveSettings();
            if (item != null && item.Type == JTokenType.Object)
            {
                settings.UnlimitedTrackSaveAllowed = item.Value<bool?>("unlimited") ?? false;
                settings.MaxTracksAllowed = settings.UnlimitedTrackSaveAllowed ? int.MaxValue : item.Value<int?>("limit") ?? 0;
            }

            return settings;
        }
    }
}
