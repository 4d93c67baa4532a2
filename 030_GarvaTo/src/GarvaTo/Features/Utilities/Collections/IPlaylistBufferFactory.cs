/*
 * Creates lists of playlist items, either empty or filled from the given items.
 */
using System.Collections.Generic;
using GarvaTo.Features.Playlists.Types;

namespace GarvaTo.Features.Utilities.Collections
{
    public interface IPlaylistBufferFactory
    {
        IList<IPlaylistItem> Create();
        IList<IPlaylistItem> Create(IEnumerable<IPlaylistItem> items);
    }
}
