/*
 * Extension helpers that append string key–value pairs to a list. The AddIfNotNull overloads drop
 * null values, so optional fields are left out rather than added empty.
 */
namespace Nokia.Music.Private.Internal
{
    using System.Collections.Generic;

    internal static class DictionaryExtender
    {
        public static void AddIfNotNull(this List<KeyValuePair<string, string>> pairs, string key, string value)
        {
            if (value != null)
            {
                // This call resolves to the three-argument Add extension below, not to List.Add.
                pairs.Add(key, value);
            }
        }

        public static void Add(this List<KeyValuePair<string, string>> pairs, string key, string value)
        {
            pairs.Add(new KeyValuePair<string, string>(key, value));
        }

        public static void AddIfNotNull(this List<KeyValuePair<string, string>> pairs, string key, int? value)
        {
            if (value != null)
            {
                pairs.Add(key, value.ToString());
            }
        }
    }
}
