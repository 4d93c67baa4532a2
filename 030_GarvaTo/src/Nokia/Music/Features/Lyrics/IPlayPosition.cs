/*
 * Gives the current playback position and an event that carries the position when a seek ends.
 */
using System;

namespace Nokia.Music.Features.Lyrics
{
    public interface IPlayPosition
    {
        TimeSpan PlayPosition { get; }

        event Action<TimeSpan> SeekEnded;
    }
}
