using System.Collections.Generic;
using Nokia.Music.Features.Playlists;

namespace Nokia.Music.Features.Utilities.Collections
{
    /// <summary>
    /// Creates in-memory playlist buffers (nothing is persisted).
    /// </summary>
    public class DefaultPlaylistBufferFactory : IPlaylistBufferFactory
    {
        public IPlaylistBuffer Create()
        {
            return new PlaylistBuffer(new IPlaylistItem[0]);
        }

        /// <summary>
        /// Copies the items into a new buffer, so later changes to the source are not seen.
        /// </summary>
        public IPlaylistBuffer Create(IEnumerable<IPlaylistItem> items)
        {
            return new PlaylistBuffer(items);
        }

        /// <summary>
        /// A list of playlist items that remembers how many it was created with.
        /// </summary>
        private sealed class PlaylistBuffer : List<IPlaylistItem>, IPlaylistBuffer
        {
            public PlaylistBuffer(IEnumerable<IPlaylistItem> items)
                : base(items)
            {
                this.InitialCount = this.Count;
            }

            public int InitialCount { get; private set; }
        }
    }
}
