/*
 * Declares play session data: seeds, track id, a streaming flag and position.
 */
using System;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Player
{
    public interface IPlaySessionData
    {
        SeedCollection Seeds { get; }

        string TrackId { get; }

        bool IsStreamingPlaylist { get; }

        TimeSpan PlayPosition { get; }
    }
}
