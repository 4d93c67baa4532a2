// Part of the media library stand-in (no counterpart on the phone): a stored artist of the collection.
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class StoredArtist
    {
        [JsonProperty("id")]
        public ulong Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("added")]
        public bool Added { get; set; }
    }
}
