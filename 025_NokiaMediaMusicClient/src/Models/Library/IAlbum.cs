/*
 * Describes a library album: its artist, genre, songs, duration and sort name, plus streams for
 * the full art and a thumbnail. It implements IEquatable<IAlbum>, so albums can be compared
 * directly.
 */
using System.Collections.Generic;
using System;
using Nokia.Utilities;
using System.IO;

namespace Nokia.Media.MusicClient.Models.Library
{
    public interface IAlbum : IEquatable<IAlbum>
    {
        IArtist Artist { get; }
        TimeSpan Duration { get; }
        IGenre Genre { get; }
        bool HasArt { get; }
        bool HasMultipleArtists { get; }
        ulong Id { get; }
        string Name { get; }
        IList<ISong> Songs { get; }
        string SortName { get; }
        Stream GetAlbumArt();
        Stream GetThumbnail();

    }
}
