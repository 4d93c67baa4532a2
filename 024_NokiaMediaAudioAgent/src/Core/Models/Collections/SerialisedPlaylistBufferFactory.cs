/*
 * Creates SerialisedPlaylistBuffer instances that share one serialiser. Create with items starts a
 * new buffer and overwrites the saved file; Create without items loads whatever buffer was last
 * saved.
 */
using System.Collections.Generic;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.Collections
{
    public class SerialisedPlaylistBufferFactory : IPlaylistBufferFactory
    {
        private readonly ISerialiser _serialiser;
        public
            SerialisedPlaylistBufferFactory(ISerialiser serialiser)
        {
            _serialiser = serialiser;
        }

        public IPlaylistBuffer Create(IEnumerable<IPlaylistItem> items)
        {
            return new SerialisedPlaylistBuffer(_serialiser, items);
        }

        public IPlaylistBuffer Create()
        {
            return new SerialisedPlaylistBuffer(_serialiser);
        }
    }
}
