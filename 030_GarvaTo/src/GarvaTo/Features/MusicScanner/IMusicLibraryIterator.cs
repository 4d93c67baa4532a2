/*
 * Walks library songs in turn: test HasNext, then GetNextSong; Reset restarts.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features.MusicScanner
{
	public interface IMusicLibraryIterator
	{
		bool HasNext { get; }

		Product GetNextSong();

		void Reset();
	}
}
