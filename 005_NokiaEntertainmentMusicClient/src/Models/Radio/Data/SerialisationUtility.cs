namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Performs serialisation of data being saved to the local radio storage.
    /// </summary>
    internal static class SerialisationUtility
    {
        /// <summary>
        /// Serialises the given list of artists.
        /// </summary>
        /// <param name="artists">The artist names to serialise.</param>
        /// <returns>A serialised version of the given artists.</returns>
        public static string SerialiseArtists(IList<string> artists)
        {
            // Building a JArray of JValues gives proper JSON escaping, so names containing quotes
            // or commas survive the round trip.
            JArray json = new JArray();

            foreach (var artist in artists.Select(x => new JValue(x)))
            {
                json.Add(artist);
            }

            return json.ToString();
        }

        /// <summary>
        /// Deserialises the given string into a readable list of artist names.
        /// </summary>
        /// <param name="serialised">The serialised artists.</param>
        /// <returns>A list of artist names.</returns>
        public static IList<string> DeserialiseArtists(string serialised)
        {
            // Descendants of a flat array of strings are exactly its string values, returned in
            // order. A nested array or object in the text would also yield its containers and fail
            // to convert to string.
            JArray json = JArray.Parse(serialised);
            return json.Descendants().Select(x => x.Value<string>()).ToList();
        }
    }
}
