/*
 * Tracks allowed and remaining skips, records and resets them, decides skip restriction from
 * player details, and raises SkipConfigUpdated.
 */
using System;

namespace GarvaTo.Features.Player
{
    public interface ISkipLimitModel
    {
        int AllowedSkips { get; }
        int SkipsRemaining { get; }
        bool IsSkipRestricted(IPlayerDetails playerdetails);
        bool HasSkipsRemaining { get; }
        void RecordSkip();
        void ResetSkips();
        bool IsSkipping { get; set; }
        event EventHandler SkipConfigUpdated;
    }
}
