/*
 * Builds an IPlayable from a JObject, the same type that IPlayable.ToJson returns.
 */
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Playables
{
    public interface IPlayableFactory
    {
        IPlayable Build(JObject json);
    }
}
