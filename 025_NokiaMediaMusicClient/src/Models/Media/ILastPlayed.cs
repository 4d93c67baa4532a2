/*
 * Reads, saves and tries to clear the last played item. Saving records the history item with its
 * container type, track count, index, shuffle state and track name.
 */
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.MusicClient.Models.Playback;

namespace Nokia.Media.MusicClient.Models.Media
{
    public interface ILastPlayed
    {
        PlayHistory.LastPlayedItem GetLastPlayedItem();
        void SaveHistoryItem(Nokia.Media.Core.MediaHistory.MediaHistoryItem historyItem, Nokia.Media.AudioAgent.Core.InitiatePlayback.InitiatePlaybackType containerType, int trackCount, int index, bool isShuffled, string trackName);
        void TryDestroyLastPlayedItem();
    }
}
