/*
 * Builds an IPlayable from a JSON object.
 */
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Features.Playables
{
    public interface IPlayableFactory
    {
        IPlayable Build(JObject json);
    }
}
