/*
 * Stored record of one track in an offline mix, with a round trip to and from a Newtonsoft JSON
 * object. ToJToken writes the eight properties under fixed key names, and FromJToken reads them
 * back under the same keys. The two stay in step only while they share the key properties at the
 * bottom.
 */
using Nokia.Music.Features.Helpers;
using Nokia.Music.Private.Commands;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Offline.Types
{
    public class OfflineTrackData
    {
        public int Id { get; set; }

        public string ServiceId { get; set; }

        public int OfflineMixId { get; set; }

        public string TrackName { get; set; }

        public string ArtistId { get; set; }

        public string ArtistName { get; set; }

        public bool IsOfflined { get; set; }

        public SoundQuality Quality { get; set; }

        public JToken ToJToken()
        {
            // FromJToken reads Quality back with Value<int>, so whatever is written here for it
            // must come back as an integer.
            return new JObject
                {
                    {IdKey, new JValue(Id)},
                    {ServiceIdKey, new JValue(ServiceId)},
                    {OfflineMixIdKey, new JValue(OfflineMixId)},
                    {TrackNameKey, new JValue(TrackName)},
                    {ArtistIdKey, new JValue(ArtistId)},
                    {ArtistNameKey, new JValue(ArtistName)},
                    {IsOfflinedKey, new JValue(IsOfflined)},
                    {QualityKey, new JValue(Quality)}
                };
        }

        public static OfflineTrackData FromJToken(JToken jtoken)
        {
            // Quality is read as an integer, turned into a string and parsed into SoundQuality,
            // with default(SoundQuality) passed as the fallback; for instance, a stored 2 is
            // parsed from the text "2".
            var quality = EnumHelper.ParseEnumOrDefault<SoundQuality>(jtoken.Value<int>(QualityKey).ToString(), default(SoundQuality));

            return new OfflineTrackData
            {
                Id = jtoken.Value<int>(IdKey),
                ServiceId = jtoken.Value<string>(ServiceIdKey),
                OfflineMixId = jtoken.Value<int>(OfflineMixIdKey),
                TrackName = jtoken.Value<string>(TrackNameKey),
                ArtistId = jtoken.Value<string>(ArtistIdKey),
                ArtistName = jtoken.Value<string>(ArtistNameKey),
                IsOfflined = jtoken.Value<bool>(IsOfflinedKey),
                Quality = quality
            };
        }

        /// <summary>
        /// Each key is both the write name in ToJToken and the read name in FromJToken. Renaming
        /// one means JSON written under the old name is no longer read into that property.
        /// </summary>
        private static string IdKey
        {
            get { return "Id"; }
        }

        private static string ServiceIdKey
        {
            get { return "ServiceId"; }
        }

        private static string OfflineMixIdKey
        {
            get { return "OfflineMixId"; }
        }

        private static string TrackNameKey
        {
            get { return "TrackName"; }
        }

        private static string ArtistIdKey
        {
            get { return "ArtistId"; }
        }

        private static string ArtistNameKey
        {
            get { return "ArtistName"; }
        }

        private static string IsOfflinedKey
        {
            get { return "IsOfflined"; }
        }

        private static string QualityKey
        {
            get { return "Quality"; }
        }
    }
}
