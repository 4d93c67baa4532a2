using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Service.Media.Types
{
    /// <summary>
    /// Extension methods for sting.
    /// </summary>
    public static class ArtistNameExtension
    {
        /// <summary>
        /// Gets the artist id and artist name from the json given.
        /// </summary>
        /// <param name="item">The json token.</param>
        /// <param name="artistId">The out parameter #artistId.</param>
        /// <param name="artistName">The out parameter #artistName.</param>
        public static void GetArtistDetails(JToken item, out string artistId, out string artistName)
        {
            // Both outputs are set to null first so every early return leaves them defined.
            JToken creators = item.Value<JToken>("creators");
            artistName = null;
            artistId = null;
            if (creators == null)
            {
                return;
            }

            // Performers win over composers; failing both, the first property under "creators" is
            // used. That fallback yields null when creators has no such child or its value is not an array.
            JProperty firstCreator = creators.Children().FirstOrDefault() as JProperty;
            JArray creatorProperties = creators.Value<JArray>("performers") ??
                                       creators.Value<JArray>("composers") ??
                                       (firstCreator != null ? firstCreator.Value as JArray : null);
            if (creatorProperties == null)
            {
                return;
            }

            // Each performer overwrites both outputs, so the result is the first entry with a
            // non-empty name, or the last entry's values when none has a name.
            foreach (var performerValue in creatorProperties)
            {
                artistId = performerValue.Children<JProperty>()
                    .Where(peformerProperty => peformerProperty.Name == "id")
                    .Select(peformerProperty => peformerProperty.Value.Value<string>())
                    .SingleOrDefault();

                artistName = performerValue.Children<JProperty>()
                    .Where(peformerProperty => peformerProperty.Name == "name")
                    .Select(peformerProperty => peformerProperty.Value.Value<string>())
                    .SingleOrDefault();

                if (!string.IsNullOrEmpty(artistName))
                {
                    break;
                }
            }
        }
    }
}
