using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A catalogue genre.
    /// </summary>
    public sealed class Genre
    {
        public Genre()
        {
        }

        public Genre(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The languages (ISO codes) the genre's music is sung in, when the service lists them.
        /// </summary>
        public string[] Languages { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Genre;
            return other != null && string.Equals(this.Id, other.Id);
        }

        public override int GetHashCode()
        {
            return this.Id == null ? 0 : this.Id.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }

        internal JObject ToJToken()
        {
            return new JObject { { "id", this.Id }, { "name", this.Name } };
        }

        internal static Genre FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            var languages = item["languages"] as JArray;
            return new Genre(item.Value<string>("id"), item.Value<string>("name"))
            {
                Languages = languages == null ? new string[0] : languages.Select(l => l.Value<string>()).Where(l => !string.IsNullOrEmpty(l)).ToArray()
            };
        }
    }
}
