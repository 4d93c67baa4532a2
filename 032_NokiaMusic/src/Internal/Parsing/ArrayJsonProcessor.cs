using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;

namespace Nokia.Music.Internal.Parsing
{
    /// <summary>
    /// Reads a list from a token that is itself the array; listName is not used.
    /// </summary>
    internal sealed class ArrayJsonProcessor : IJsonProcessor
    {
        /// <summary>
        /// A missing or non-array token gives an empty list; items the converter returns as null
        /// are dropped.
        /// </summary>
        public List<T> ParseList<T>(JToken rawJson, string listName, MusicClientCommand.JTokenConversionDelegate<T> converter, IMusicClientSettings settings)
        {
            var items = new List<T>();
            var array = rawJson as JArray;
            if (array == null)
            {
                return items;
            }

            foreach (var item in array)
            {
                var converted = converter(item, settings);
                if (converted != null)
                {
                    items.Add(converted);
                }
            }

            return items;
        }
    }
}
