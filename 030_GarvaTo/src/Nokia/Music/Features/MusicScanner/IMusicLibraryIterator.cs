/*
 * Forward iterator over library songs: check HasNext, take GetNextSong, and call Reset to start
 * again.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.MusicScanner
{
    public interface IMusicLibraryIterator
    {
        bool HasNext { get; }

        Product GetNextSong();

        void Reset();
    }
}
