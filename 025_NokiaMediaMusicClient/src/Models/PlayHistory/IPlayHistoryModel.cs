/*
 * Reads and writes play history: recent tracks, products and station session history. It also
 * removes user events, slims the recent track store, and records recent plays for songs, albums,
 * artists, genres and playlists.
 */
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Music.Types;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    public interface IPlayHistoryModel
    {
        IList<IRecentTrack> FetchCurrentStationSessionPlayHistory();
        /// <summary>
        /// The count defaults to 4, and one track is passed in to be excluded.
        /// </summary>
        IList<IRecentTrack> FetchDistinctRecentlyPlayedLocalMedia(IRecentTrack trackToExclude, int count = 4);
        IList<IRecentTrack> FetchDistinctRecentlyPlayedTracks();
        IList<IRecentTrack> FetchRecentlyPlayedTracks();
        IList<UserEvent> FetchDistinctRecentlyPlayedProducts();

        /// <summary>
        /// Returns the entry, and hands back the radio instance id and play index through out
        /// parameters.
        /// </summary>
        IMediaQueueEntry GetLastPlayedRadioTrack(out string radioInstanceId, out int playIndex);

        void Remove(UserEvent userEvent);

        [System.Obsolete("Use Remove(UserEvent userEvent)")]
        void Remove(string artist, string title);
        void SlimDownRecentlyPlayedTrackHistory();
        /// <summary>
        /// Every WriteRecentPlay overload defaults to unshuffled play starting at index 0.
        /// </summary>
        void WriteRecentPlay(IList<ISong> songs, bool isShuffled = false, int index = 0);
        void WriteRecentPlay(IAlbum album, bool isShuffled = false, int index = 0);
        void WriteRecentPlay(IArtist artist, bool isShuffled = false, int index = 0);
        void WriteRecentPlay(IGenre genre, bool isShuffled = false, int index = 0);
        void WriteRecentPlay(IPlaylist playlist, bool isShuffled = false, int index = 0);
    }
}
