// Part of the media library stand-in (no counterpart on the phone): a stored genre of the collection.
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class StoredGenre
    {
        [JsonProperty("id")]
        public ulong Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("added")]
        public bool Added { get; set; }
    }
}
