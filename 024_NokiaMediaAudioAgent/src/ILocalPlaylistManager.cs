/*
 * Declares local-media queue operations: storing track data for an item with shuffle state and
 * current index, expanding an item into song ids, listing play indexes and fetching tracks by
 * index.
 */
using System.Collections.Generic;
using Nokia.Media.AudioAgent.Core;
using ZMedia;

namespace Nokia.Media.AudioAgent
{
    public interface ILocalPlaylistManager
    {
        LocalMediaTrackData FetchLastLocalTrack(IList<int> playIndexes);
        LocalMediaTrackData FetchNextLocalTrack(int nextIndex, IList<int> playIndexes);
        IList<int> GetPlayIndexes();
        ulong[] GetSongsForItem(LocalMediaPlaybackType type, ulong mediaId);
        IEnumerable<LocalMediaTrackData> GetTrackData();
        void SetTrackData(LocalMediaPlaybackType type, ulong mediaId, bool shuffled, int currentTrackIndex);
        int ToggleShuffle(bool shuffled, int startIndex);
    }
}
