/*
 * Describes a library song through read-only properties: id, path, name, position, duration, year,
 * DRM flag, last played time and media source.
 */
using System;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    internal interface IMyMusicSong : IIndexed, IMyMusicComparable
    {
        long Id { get; }

        string Path { get; }

        string Name { get; }

        uint Index { get; }

        long Duration { get; }

        ushort ReleaseYear { get; }

        bool IsDrm { get; }

        DateTime LastPlayed { get; }

        MyMusicMediaSource MediaSource { get; }
    }
}
