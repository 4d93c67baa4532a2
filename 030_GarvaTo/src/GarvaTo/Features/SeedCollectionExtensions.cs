/*
 * Serialises a seed collection to compact JSON by writing it into a new JObject and printing that
 * object without indentation.
 */
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace GarvaTo.Features
{
    public static class SeedCollectionExtensions
    {
        public static string AsJson(this SeedCollection seeds)
        {
            var root = new JObject();
            seeds.WriteTo(root, true);
            return root.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
