/*
 * Gives a session id, seeds, and an event raised on player actions.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.Player
{
    public interface IPlayerAnalytics
    {
        string SessionId { get; }

        SeedCollection Seeds { get; }

        event PlayerAnalyticsDelegate PlayerActionChanged;
    }
}
