/*
 * Supplies playlist buffers as plain List instances, either empty or holding a copy of the given
 * items in their enumeration order.
 */
using System.Collections.Generic;
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Utilities.Collections
{
    public class DefaultPlaylistBufferFactory : IPlaylistBufferFactory
    {
        public IList<IPlaylistItem> Create()
        {
            return new List<IPlaylistItem>();
        }

        public IList<IPlaylistItem> Create(IEnumerable<IPlaylistItem> items)
        {
            return new List<IPlaylistItem>(items);
        }
    }
}
