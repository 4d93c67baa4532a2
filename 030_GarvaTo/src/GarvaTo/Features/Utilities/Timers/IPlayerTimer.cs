using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

namespace GarvaTo.Features.Utilities.Timers
{
    /// <summary>
    /// Describes a task that can be called repeatedly on a player device's main thread at short intervals (typically every 50ms).
    /// </summary>
    public interface IPlayerTimer
    {
        /// <summary>
        /// Starts the timer, causing repeated callbacks to the method that was set at intervals of approximately 50ms.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the timer, meaning that the method that was set there will no longer be repeatedly called.
        /// </summary>
        void Stop();

        /// <summary>
        /// Gets or sets a value indicating whether the player is updating the VU meters.
        /// </summary>
        bool UpdatingLevels { get; set; }
    }
}
