/*
 * Describes a library genre with albums and songs. Unlike the album and artist models, its Id has
 * a setter.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Library
{
    public interface IGenre : IEquatable<IGenre>
    {
        IList<IAlbum> Albums { get; }
        ulong Id { get; set; }
        string Name { get; }
        IList<ISong> Songs { get; }
        string SortName { get; }
    }
}
