/*
 * Describes a playlist with a duration, name and songs. Its Id can be set, and playlists are not
 * equatable.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Library
{
  
    public interface IPlaylist
    {
        TimeSpan Duration { get; }
        ulong Id { get; set; }
        string Name { get; }
        IList<ISong> Songs { get; }
    }
}
