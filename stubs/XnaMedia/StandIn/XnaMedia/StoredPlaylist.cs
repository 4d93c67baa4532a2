// Part of the media library stand-in (no counterpart on the phone): a stored playlist of the collection.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class StoredPlaylist
    {
        public StoredPlaylist()
        {
            SongIds = new List<ulong>();
        }

        [JsonProperty("id")]
        public ulong Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("songIds")]
        public List<ulong> SongIds { get; set; }
    }
}
