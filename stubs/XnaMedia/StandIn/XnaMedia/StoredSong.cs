// Part of the media library stand-in (no counterpart on the phone): a stored song of the collection.
using Newtonsoft.Json;

namespace StandIn.XnaMedia
{
    public sealed class StoredSong
    {
        [JsonProperty("id")]
        public ulong Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("albumId")]
        public ulong AlbumId { get; set; }

        [JsonProperty("artistId")]
        public ulong ArtistId { get; set; }

        [JsonProperty("genreId")]
        public ulong GenreId { get; set; }

        [JsonProperty("trackNumber")]
        public int TrackNumber { get; set; }

        [JsonProperty("durationMs")]
        public int DurationMs { get; set; }

        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        [JsonProperty("rating")]
        public int Rating { get; set; }

        [JsonProperty("playCount")]
        public int PlayCount { get; set; }

        [JsonProperty("added")]
        public bool Added { get; set; }
    }
}
