/*
 * Describes a library artist with an id, name, sort name, albums and songs. Artists can be
 * compared for equality.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Library
{
    public interface IArtist : IEquatable<IArtist>
    {
        IList<IAlbum> Albums { get; }
        ulong Id { get; }
        string Name { get; }
        IList<ISong> Songs { get; }
        string SortName { get; }
    }
}
