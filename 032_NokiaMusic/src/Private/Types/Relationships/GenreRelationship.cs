using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;

namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// The user's relationship to one genre (e.g. a favourite chosen in the first-run screens).
    /// </summary>
    public sealed class GenreRelationship
    {
        public string GenreId { get; set; }

        public GenreRelationshipType RelationshipType { get; set; }

        public static GenreRelationship FromJToken(JToken token)
        {
            if (token == null || token.Type != JTokenType.Object)
            {
                return null;
            }

            return new GenreRelationship
            {
                GenreId = token.Value<string>("genreid"),
                RelationshipType = ParseHelper.ParseEnumOrDefault<GenreRelationshipType>(token.Value<string>("type"), GenreRelationshipType.None),
            };
        }

        public JObject ToJToken()
        {
            return new JObject { { "genreid", GenreId }, { "type", RelationshipType.ToString().ToLowerInvariant() } };
        }
    }
}
