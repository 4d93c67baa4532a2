/*
 * Exposes a session's seed collection and its share id.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features.RadioData
{
    public interface IDynamicSessionData
    {
        SeedCollection Seeds { get; }
        string ShareId { get; }
    }
}
