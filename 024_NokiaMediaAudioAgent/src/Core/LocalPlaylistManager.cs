using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Serialisation;
using ZMedia;

namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// This class manages local playlists. It helps maintain track indexes and other metadata
    /// </summary>
    public class LocalPlaylistManager : ILocalPlaylistManager
    {
        /// <summary>
        /// Relative path to the play order information persisted file.
        /// </summary>
        public const string PlayIndexPath = "/localPlayIndices.data";

        /// <summary>
        /// Relative path to the track metadata persisted file.
        /// </summary>
        public const string TrackDataPath = "/localTracks.data";

        #region Properties

        /// <summary>
        /// Gets or sets the logger for the music client.
        /// </summary>
        /// <value>The client logger.</value>
        [Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        /// <summary>
        /// Gets or sets the interface through which to access the local media.
        /// </summary>
        /// <value>The media.</value>
        [Inject]
        public IZMedia Media { get; set; }

        /// <summary>
        /// Gets or sets the serialiser.
        /// </summary>
        [Inject]
        public ISerialiser Serialiser { get; set; }
        
        #endregion
        
        /// <inheritdoc />
        public LocalMediaTrackData FetchLastLocalTrack(IList<int> playIndexes)
        {
            var songs = GetSongs();
            int lastPosition = playIndexes.Count > 0 ? playIndexes.Count - 1 : songs.Length - 1;
            var lastIndexAlbum = playIndexes.Count > 0 ? songs[playIndexes[lastPosition]] : songs.Last();
            var track = this.Media.GetSongDetails(lastIndexAlbum);
            // PlayIndex is set to the last position in the play order.
            track.PlayIndex = lastPosition;
            return track;
        }

        /// <inheritdoc />
        public LocalMediaTrackData FetchNextLocalTrack(int nextIndex, IList<int> playIndexes)
        {
            if (playIndexes.Count > nextIndex && nextIndex >= 0)
            {
                int songIndex = playIndexes[nextIndex];
                var songs = GetSongs();
                // An index past the current song list means the saved order no longer fits the
                // collection. The order is rebuilt from the saved shuffle flag, then read again.
                if (songs.Length <= songIndex)
                {
                    try
                    {
                        var track = this.Serialiser.Deserialize<TrackDataObject>(TrackDataPath);
                        this.ToggleShuffle(track.IsShuffled, nextIndex);

                        // We're doing the caching logic inside the exception. If this isn't thrown we will just continue
                        // to play whatever track we requested.
                        playIndexes = GetPlayIndexes();
                        // The same position is looked up again in the rebuilt order.
                        songIndex = playIndexes[nextIndex];
                    }
                    catch (Exception ex)
                    {
                        // Could be thrown if we attempt to play an item we weren't expecting.
                        // Ultimate this shouldn't happen and would be considered a bug in the future.
                        ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>("Note", "Attempted to play track out of bounds of currently known tracks."));
                        // The exception is logged and then rethrown, so the caller still sees the
                        // failure.
                        throw;
                    }
                }

                ulong songId = songs[songIndex];
                LocalMediaTrackData nextTrack = this.Media.GetSongDetails(songId);
                // PlayIndex holds the position in the play order, not the index in the song list.
                nextTrack.PlayIndex = nextIndex;
                return nextTrack;
            }

            // A position outside the play order returns the default value instead of throwing.
            return default(LocalMediaTrackData);
        }

        /// <summary>
        /// Returns the play order information from persisted file.
        /// </summary>
        /// <returns>The indices playing information</returns>
        public IList<int> GetPlayIndexes()
        {
            var indexes = this.Serialiser.Deserialize<List<int>>(PlayIndexPath);
            if (indexes != null)
            {
                return indexes;
            }

            // When there is no saved order, an empty list is returned so callers can index and
            // clear it without a null check.
            return new List<int>();
        }

        /// <inheritdoc />
        public ulong[] GetSongsForItem(LocalMediaPlaybackType type, ulong mediaId)
        {
            switch (type)
            {
                case LocalMediaPlaybackType.Album:
                    return this.Media.GetAlbumSongs(mediaId);
                case LocalMediaPlaybackType.All:
                    return this.Media.GetSongs();
                case LocalMediaPlaybackType.Artist:
                    return this.Media.GetArtistSongs(mediaId);
                case LocalMediaPlaybackType.Genre:
                    return this.Media.GetGenreSongs(mediaId);
                case LocalMediaPlaybackType.Playlist:
                    return this.Media.GetPlaylistSongs(mediaId);
                case LocalMediaPlaybackType.Song:
                    // A single song plays as a one-item collection made from its own id.
                    return new[] { mediaId };
            }

            // A type not listed above gives null, not an empty array.
            return null;
        }

        /// <inheritdoc />
        public IEnumerable<LocalMediaTrackData> GetTrackData()
        {
            var songs = GetSongs();

            // GetSongsForItem may return null for a type it does not handle, so null is checked
            // here as well as empty.
            if (songs != null && songs.Any())
            {
                // Song details are fetched lazily, only when the result is enumerated.
                return songs.Select((songId) => this.Media.GetSongDetails(songId));
            }

            return new List<LocalMediaTrackData>();
        }

        /// <inheritdoc />
        public void SetTrackData(LocalMediaPlaybackType type, ulong mediaId, bool shuffled, int currentTrackIndex)
        {
            var trackData = new TrackDataObject
            {
                Type = type,
                MediaId = mediaId,
                IsShuffled = shuffled
            };

            // The old order is removed before the new collection is saved, so ToggleShuffle does
            // not read positions meant for a different song list.
            this.Serialiser.TryDestroy(PlayIndexPath);
            this.Serialiser.Serialise(TrackDataPath, trackData);
            this.ToggleShuffle(shuffled, currentTrackIndex);
        }

        /// <inheritdoc />
        public int ToggleShuffle(bool shuffled, int startIndex)
        {
            // Get the track that's currently playing so we can update the UI.
            var playIndexes = GetPlayIndexes();
            // Shuffling always puts the start song first, so the playing position becomes 0.
            // Unshuffled, the position maps back to its song index; a position past the saved
            // order gives 0.
            int currentIndex = shuffled || playIndexes.Count <= startIndex ? 0 : playIndexes[startIndex];

            playIndexes.Clear();
            var songs = GetSongs();

            if (shuffled)
            {
                // The current song goes first, so playback carries on without a jump when shuffle
                // is switched on.
                playIndexes.Add(startIndex);

                var rng = new Random();
                // Every song index except the start one is drawn once, without repeats. With 4
                // songs and startIndex 2 the order is 2 followed by some arrangement of 0, 1 and
                // 3.
                var random = System.Linq.Enumerable.Range(0, songs.Length).Where(x => x != startIndex).ToList();

                while (random.Count > 0)
                {
                    int i = rng.Next(0, random.Count);
                    playIndexes.Add(random[i]);
                    random.RemoveAt(i);
                }
            }
            else
            {
                for (int i = 0; i < songs.Length; i++)
                {
                    playIndexes.Add(i);
                }
            }

            // The order is saved so later calls to GetPlayIndexes see the same shuffle instead of
            // a new one.
            this.Serialiser.Serialise<List<int>>(PlayIndexPath, playIndexes.ToList());

            return currentIndex;
        }

        /// <summary>
        /// Returns the current ordered list of songs.
        /// </summary>
        /// <returns>The songs.</returns>
        private ulong[] GetSongs()
        {
            TrackDataObject serialised = this.Serialiser.Deserialize<TrackDataObject>(TrackDataPath);
            // When nothing has been saved yet, the result is an empty list of songs.
            if (serialised == null)
            {
                // If null or unable to deserialise pass back an empty list.
                return new ulong[0];
            }

            var mediaId = serialised.MediaId;
            var type = serialised.Type;

            return GetSongsForItem(type, mediaId);
        }
    }
}
