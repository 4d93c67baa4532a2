/*
 * Describes one queued track: album art as both a URI and a stream, artist and album names,
 * duration, queue index, active and playing flags, and play quality.
 */
using System;
using System.IO;

namespace Nokia.Media.MusicClient.Models.Playback
{
    public interface IMediaQueueEntry
    {
        Uri AlbumArt { get; }
        string AlbumArtistName { get; }
        string AlbumName { get; }
        string ArtistId { get; }
        string ArtistName { get; }
        TimeSpan Duration { get; }
        string EntityId { get; }
        int Index { get; }
        bool IsActive { get; }
        bool IsPlaying { get; }
        string Name { get; }
        string Origin { get; }
        PlayQuality PlaybackQuality { get; }
        Stream GetAlbumArt();
    }
}
