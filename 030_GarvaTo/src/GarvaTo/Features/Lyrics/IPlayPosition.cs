using System;

namespace GarvaTo.Features.Lyrics
{
    /// <summary>
    /// Represents a play position for a track.
    /// May require a ticker to update position
    /// </summary>
    public interface IPlayPosition
    {
        /// <summary>
        /// Current position within the track. It may only advance while something ticks it, so it
        /// can lag between updates.
        /// </summary>
        TimeSpan PlayPosition { get; }

        /// <summary>
        /// Raised with the new position when a seek ends, so listeners can jump instead of waiting
        /// for the next tick.
        /// </summary>
        event Action<TimeSpan> SeekEnded;
    }
}
