/*
 * Describes a library song with its album, artist, genre, file path, track number, rating and play
 * count. Songs are equatable, and their Id can be set.
 */
using Nokia.Media.MusicClient.Models.Playback;

namespace Nokia.Media.MusicClient.Models.Library
{
 
    public interface ISong : System.IEquatable<ISong>
    {
        IAlbum Album { get; }
        IArtist Artist { get; }
        System.TimeSpan Duration { get; }
        string FilePath { get; }
        IGenre Genre { get; }
        ulong Id { get; set; }
        bool IsRated { get; }
        string Name { get; }
        int PlayCount { get; }
        int Rating { get; }
        string SortName { get; }
        int TrackNumber { get; }
    }
}
