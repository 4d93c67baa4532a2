using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;

namespace Nokia.Music.Internal.Parsing
{
    /// <summary>
    /// Reads the array named listName inside an object token.
    /// </summary>
    internal sealed class NamedItemListJsonProcessor : IJsonProcessor
    {
        /// <summary>
        /// A missing object or list gives an empty list; items the converter returns as null are
        /// dropped.
        /// </summary>
        public List<T> ParseList<T>(JToken rawJson, string listName, MusicClientCommand.JTokenConversionDelegate<T> converter, IMusicClientSettings settings)
        {
            var obj = rawJson as JObject;
            var list = obj == null ? null : obj[listName ?? "items"];
            return new ArrayJsonProcessor().ParseList(list, listName, converter, settings);
        }
    }
}
