using System.Collections.Generic;
using Nokia.Music.Features.Playlists;

namespace Nokia.Music.Features.Utilities.Collections
{
    /// <summary>
    /// Class to create playlists.
    /// </summary>
    public interface IPlaylistBufferFactory
    {
        /// <summary>
        /// Creates a duplicate playlist (buffer) without any items.
        /// </summary>
        /// <returns>A playlist of the same type.</returns>
        IPlaylistBuffer Create();

        /// <summary>
        /// Creates a duplicate playlist (buffer) with initial items.
        /// </summary>
        /// <returns>A playlist of the same type containing the initial given items.</returns>
        IPlaylistBuffer Create(IEnumerable<IPlaylistItem> items);
    }
}
