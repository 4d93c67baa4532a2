using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Types
{
    /// <summary>
    /// A language the service offers its content in.
    /// </summary>
    public sealed class Language
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }

        internal static Language FromJToken(JToken item, IMusicClientSettings settings)
        {
            if (item == null || item.Type != JTokenType.Object)
            {
                return null;
            }

            return new Language { Id = item.Value<string>("id"), Name = item.Value<string>("name") };
        }
    }
}
