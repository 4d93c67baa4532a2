/*
 * Parses a named list out of raw JSON into typed items, converting them through a caller-supplied
 * delegate and the client settings.
 */
using System.Collections.Generic;
using Nokia.Music.Commands;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Internal.Parsing
{
    internal interface IJsonProcessor
    {
        List<T> ParseList<T>(JToken rawJson, string listName, MusicClientCommand.JTokenConversionDelegate<T> converter, IMusicClientSettings settings);
    }
}
