using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Types
{
    /// <summary>
    /// What a mix or play session is built from: an artist (by id or name), a user, a mix or a
    /// file.
    /// </summary>
    public sealed class Seed
    {
        public Seed()
        {
        }

        public Seed(SeedType type, string id, string name = null)
        {
            this.Type = type;
            this.Id = id;
            this.Name = name;
        }

        public SeedType Type { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public static Seed FromArtistId(string artistId)
        {
            return new Seed(SeedType.ArtistId, artistId);
        }

        public static Seed FromArtistName(string artistName)
        {
            return new Seed(SeedType.ArtistName, null, artistName);
        }

        public static Seed FromUserId(string userId)
        {
            return new Seed(SeedType.UserId, userId);
        }

        public static Seed FromMixId(string mixId)
        {
            return new Seed(SeedType.MixId, mixId);
        }

        public static Seed FromFileId(string fileId)
        {
            return new Seed(SeedType.FileId, fileId);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Seed;
            return other != null && other.Type == this.Type && other.Id == this.Id && other.Name == this.Name;
        }

        public override int GetHashCode()
        {
            // Stable from run to run, as on the phone (offline mixes are stored under their seeds' hashes):
            // .NET's string.GetHashCode differs in every process.
            int hash = 17;
            foreach (char c in this.Id ?? this.Name ?? string.Empty)
            {
                hash = unchecked((hash * 31) + c);
            }

            return this.Type.GetHashCode() ^ hash;
        }

        /// <summary>
        /// {"type": "artistid", "id": ..} or {"type": "artistname", "name": ..}.
        /// </summary>
        internal JObject ToJToken()
        {
            var json = new JObject { { "type", this.Type.ToString().ToLowerInvariant() } };
            if (this.Id != null)
            {
                json.Add("id", this.Id);
            }

            if (this.Name != null)
            {
                json.Add("name", this.Name);
            }

            return json;
        }

        internal static Seed FromJToken(JToken item)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            return new Seed(
                ParseHelper.ParseEnumOrDefault(item.Value<string>("type"), SeedType.Unknown),
                item.Value<string>("id"),
                item.Value<string>("name"));
        }
    }
}
