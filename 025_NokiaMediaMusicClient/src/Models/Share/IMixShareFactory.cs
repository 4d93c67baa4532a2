/*
 * Builds a sharable item from a playlist, the current track, a station name, a territory and a
 * user event.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.Models.Share
{
    public interface IMixShareFactory
    {
        ISharable GetLink(
            IPlaylistProvider playlist, 
            IMediaQueueEntry currentTrack, 
            string radioStationName,
            string territory, 
            UserEvent userEvent);
    }
}
