using Nokia.Music.Features.Player;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors.Timers
{
    /// <summary>
    /// Hands out timing collectors for event targets.
    /// </summary>
    public interface ITimingCollectorFactory
    {
        /// <summary>
        /// Gets a new timer.
        /// <remarks>If timer already exists and is still waiting interrupted.</remarks>
        /// </summary>
        /// <param name="target">User event target.</param>
        /// <returns>A new player timer whose source identifier has been set.</returns>
        ITimingAnalyticsCollector GetCollector(UserEventTarget target);

        /// <summary>
        /// Set the player reference.
        /// <remarks>This has to be done at a later point
        /// as the IoC container does not allow face container 
        /// generation.</remarks>
        /// </summary>
        IPlayer Player { set; }
    }
}
