/*
 * Stores the on-disk form of a playlist buffer: the items plus the InitialCount to restore with
 * them.
 */
using System.Collections.Generic;

namespace Nokia.Media.AudioAgent.Core.Models.Collections
{
    public class InnerSerialisedPlaylistBuffer
    {
        public List<PlaylistBufferItem> List { get; set; }

        public int InitialCount { get; set; }
    }
}
