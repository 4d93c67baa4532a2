/*
 * A playable item with a handler name and a settable display name. It can be serialised to JSON,
 * compared with other playables, and turned into an equality string.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Features.Playables
{
    public interface IPlayable : IEquatable<IPlayable>
    {
        string Handler { get; }
        string Name { get; set; }

        JObject ToJson();
        string ToEqualityString();
    }
}
