/*
 * Whether a taste profile exists, its recommended mix group, and events for its creation or
 * update.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features.Account.Taste
{
    public interface ITasteProfile
    {
        event EventHandler TasteProfileCreated;
        event EventHandler TasteProfileUpdated;
        bool HasProfile { get; }
        MixGroup RecommendedMixGroup { get; set; }
    }
}
