/*
 * Reports whether a taste profile exists and holds the recommended mix group.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Taste
{
    public interface ITasteProfile
    {
        bool HasProfile { get; }

        MixGroup RecommendedMixGroup { get; set; }
    }
}
