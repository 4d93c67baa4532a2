/*
 * Declares a forward iterator over library songs with HasNext, GetNextSong and Reset.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.Platform
{
    public interface IMusicLibraryIterator
    {
        bool HasNext { get; }
        Product GetNextSong();
        void Reset();
    }
}
