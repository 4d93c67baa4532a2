using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Internal
{
    /// <summary>
    /// Processes json into a list based on properties
    /// </summary>
    internal sealed class PropertyListJsonProcessor : IJsonProcessor
    {
        /// <summary>
        /// Iterates the properties of rawJson (an object: each child is a JProperty, else the cast
        /// throws); listName is ignored. Items the converter returns as null are dropped.
        /// </summary>
        public List<T> ParseList<T>(JToken rawJson, string listName, MusicClientCommand.JTokenConversionDelegate<T> converter, IMusicClientSettings settings)
        {
            var items = new List<T>();
            foreach (JProperty parent in rawJson.Children())
            {
                var item = converter(parent, settings);
                if (item != null)
                {
                    items.Add(item);
                }
            }

            return items;
        }
    }
}
