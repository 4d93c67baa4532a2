// Part of the media library stand-in (no counterpart on the phone): a stored album of the collection.
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class StoredAlbum
    {
        [JsonProperty("id")]
        public ulong Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("artistId")]
        public ulong ArtistId { get; set; }

        [JsonProperty("genreId")]
        public ulong GenreId { get; set; }

        /// <summary>Cover art file, if any.</summary>
        [JsonProperty("artPath")]
        public string ArtPath { get; set; }

        [JsonProperty("added")]
        public bool Added { get; set; }
    }
}
