/*
 * Tracks the skip allowance: the allowed count, recording and resetting skips, whether any skips
 * remain, whether given details are restricted, and a settable in-progress flag.
 */
namespace Nokia.Music.Features.Player
{
    public interface ISkipLimitModel
    {
        int AllowedSkips { get; }
        bool IsSkipRestricted(IPlayerDetailsBase playerdetails);

        bool HasSkipsRemaining { get; }

        void RecordSkip();

        void ResetSkips();

        bool IsSkipping { get; set; }
    }
}
