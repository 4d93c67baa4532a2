using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Data.Common;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.InitiatePlayback;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.Core.MediaHistory;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    /// <summary>
    /// The user's play history: recently played tracks (the radio database's list, local and radio
    /// tracks alike), recently played products (the history of user events), the last played radio
    /// track, and what was played from the phone's collection, written to the phone's Music + Videos
    /// history so it can be started again from there.
    /// </summary>
    public sealed class PlayHistoryModel : IPlayHistoryModel, IAcquiredItem
    {
        private const int RecentlyPlayedLimit = 200;
        private const string DefaultArtworkPath = "DefaultArt/DefaultArtwork300.png";

        private readonly IMediaHistory _mediaHistory;
        private readonly ILastPlayed _lastPlayed;
        private readonly IHistory _history;

        public PlayHistoryModel(IMediaHistory mediaHistory, ILastPlayed lastPlayed, IHistory history)
        {
            _mediaHistory = mediaHistory;
            _lastPlayed = lastPlayed;
            _history = history;
        }

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public ICommonDataContext CommonData { private get; set; }

        [Inject]
        public IApplicationDispatcherService Dispatcher { private get; set; }

        [Inject]
        public IImageCachePipeline ImageCachePipeline { private get; set; }

        [Inject]
        public IRadioDataRepository RadioDataRepository { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// The tracks played so far on the active station, in play order.
        /// </summary>
        public IList<IRecentTrack> FetchCurrentStationSessionPlayHistory()
        {
            var stationId = RadioDataRepository.FetchActiveRadioInstanceId();
            if (string.IsNullOrEmpty(stationId))
            {
                return new List<IRecentTrack>();
            }

            var playedNames = new HashSet<string>(
                RadioDataRepository.FetchRecentlyPlayedTracks()
                                   .Where(t => t.RadioInstanceId == stationId)
                                   .Select(t => t.EntityId ?? t.Name));
            return RadioDataRepository.FetchTracks(stationId)
                                      .Where(t => playedNames.Contains(t.EntityId ?? t.Name))
                                      .Select(t => (IRecentTrack)new RecentTrack
                                      {
                                          ArtistName = t.ArtistName,
                                          Artwork = t.Artwork != null ? t.Artwork.ToString() : null,
                                          EntityId = t.EntityId,
                                          Name = t.Name
                                      })
                                      .ToList();
        }

        /// <summary>
        /// The most recent distinct tracks of the phone's own collection, without the given track.
        /// </summary>
        public IList<IRecentTrack> FetchDistinctRecentlyPlayedLocalMedia(IRecentTrack trackToExclude, int count = 4)
        {
            return RadioDataRepository.FetchRecentlyPlayedTracks()
                                      .Select(t => (IRecentTrack)new RecentTrack(t))
                                      .Where(t => t.IsLocalMedia)
                                      .Where(t => trackToExclude == null || !SameTrack(t, trackToExclude))
                                      .Distinct(new RecentTrackComparer())
                                      .Take(count)
                                      .ToList();
        }

        public IList<IRecentTrack> FetchDistinctRecentlyPlayedTracks()
        {
            return FetchRecentlyPlayedTracks().Distinct(new RecentTrackComparer()).ToList();
        }

        public IList<IRecentTrack> FetchRecentlyPlayedTracks()
        {
            return RadioDataRepository.FetchRecentlyPlayedTracks(RecentlyPlayedLimit)
                                      .OrderByDescending(t => t.LastPlayedDate)
                                      .Select(t => (IRecentTrack)new RecentTrack(t))
                                      .ToList();
        }

        /// <summary>
        /// The products the user played, newest first, each once.
        /// </summary>
        public IList<UserEvent> FetchDistinctRecentlyPlayedProducts()
        {
            return _history.Get(UserEventTarget.Product)
                           .Where(e => e != null && e.Product != null)
                           .OrderByDescending(e => e.DateTime)
                           .Distinct(new ProductGUIEqualityComparer())
                           .ToList();
        }

        /// <summary>
        /// The radio track played last, as a player queue entry, with its station and position.
        /// </summary>
        public IMediaQueueEntry GetLastPlayedRadioTrack(out string radioInstanceId, out int playIndex)
        {
            var track = RadioDataRepository.GetLastPlayedRadioItem();
            if (track == null)
            {
                radioInstanceId = null;
                playIndex = -1;
                return null;
            }

            radioInstanceId = track.RadioInstanceId;
            playIndex = track.PlayIndex;
            return new RadioQueueEntry
            {
                AlbumArt = track.Artwork,
                AlbumName = track.AlbumName,
                ArtistId = track.ArtistId,
                ArtistName = track.ArtistName,
                Duration = TimeSpan.FromSeconds(track.Duration),
                EntityId = track.EntityId,
                Index = track.PlayIndex,
                Name = track.Name,
                ParentalAdvisory = track.ParentalAdvisory,
                PlaybackQuality = track.HighQualitySource != null ? PlayQuality.High : PlayQuality.Standard
            };
        }

        public void Remove(UserEvent userEvent)
        {
            if (userEvent != null)
            {
                _history.Delete(userEvent);
            }
        }

        [Obsolete("Use Remove(UserEvent userEvent)")]
        public void Remove(string artist, string title)
        {
            RadioDataRepository.DeleteRecentSong(artist, title);
        }

        public void SlimDownRecentlyPlayedTrackHistory()
        {
            RadioDataRepository.SlimRecentlyPlayedTrackList(RecentlyPlayedLimit);
        }

        public void WriteRecentPlay(IList<ISong> songs, bool isShuffled, int index = 0)
        {
            if (songs == null || songs.Count == 0)
            {
                return;
            }

            var song = songs[Math.Max(0, Math.Min(index, songs.Count - 1))];
            var item = CreateLocalItem(
                Translations.Resource.MyMusicSongsPanelTitle,
                "LocalMediaTracks",
                song.Album,
                index,
                isShuffled);
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackCollectionTrackName] = song.Name;
            Write(item, InitiatePlaybackType.Collection, songs.Count, index, isShuffled, song.Name);
        }

        public void WriteRecentPlay(IAlbum album, bool isShuffled, int index = 0)
        {
            if (album == null)
            {
                return;
            }

            var item = CreateLocalItem(album.Name, "LocalMediaAlbum", album, index, isShuffled);
            Write(item, InitiatePlaybackType.Album, album.Songs.Count, index, isShuffled, TrackName(album.Songs, index));
        }

        public void WriteRecentPlay(IArtist artist, bool isShuffled, int index = 0)
        {
            if (artist == null)
            {
                return;
            }

            var item = CreateLocalItem(artist.Name, "LocalMediaArtist", artist.Albums.FirstOrDefault(), index, isShuffled);
            Write(item, InitiatePlaybackType.Artist, artist.Songs.Count, index, isShuffled, TrackName(artist.Songs, index));
        }

        public void WriteRecentPlay(IGenre genre, bool isShuffled, int index = 0)
        {
            if (genre == null)
            {
                return;
            }

            var item = CreateLocalItem(genre.Name, "LocalMediaGenre", genre.Albums.FirstOrDefault(), index, isShuffled);
            Write(item, InitiatePlaybackType.Genre, genre.Songs.Count, index, isShuffled, TrackName(genre.Songs, index));
        }

        public void WriteRecentPlay(IPlaylist playlist, bool isShuffled, int index = 0)
        {
            if (playlist == null)
            {
                return;
            }

            var firstSong = playlist.Songs.FirstOrDefault();
            var item = CreateLocalItem(playlist.Name, "LocalMediaPlaylist", firstSong != null ? firstSong.Album : null, index, isShuffled);
            Write(item, InitiatePlaybackType.Playlist, playlist.Songs.Count, index, isShuffled, TrackName(playlist.Songs, index));
        }

        [Obsolete]
        public void WriteAcquiredItem(IRadioContext radioContext)
        {
            if (radioContext != null)
            {
                WriteAcquired(radioContext.Name, radioContext.RadioInstanceId);
            }
        }

        /// <summary>
        /// Tells the phone's history about a station the user got (made available offline).
        /// </summary>
        public void WriteAcquiredItem(IRadioStation station)
        {
            if (station != null)
            {
                WriteAcquired(station.Name, station.Id);
            }
        }

        private void WriteAcquired(string name, string stationId)
        {
            var item = new MediaHistoryItem { Title = name, Source = string.Empty, ImageStream = DefaultArt() };
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackType] = InitiatePlaybackType.RadioStation.ToString();
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackItemName] = name;
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackRadioStationId] = stationId;
            try
            {
                _mediaHistory.WriteAcquiredItem(item);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "WriteAcquiredItem: {0}", ex.Message);
            }
        }

        private static bool SameTrack(IRecentTrack a, IRecentTrack b)
        {
            return string.Equals(a.ArtistName, b.ArtistName, StringComparison.OrdinalIgnoreCase)
                   && string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        }

        private static string TrackName(IList<ISong> songs, int index)
        {
            return songs != null && index >= 0 && index < songs.Count ? songs[index].Name : null;
        }

        private static Stream DefaultArt()
        {
            try
            {
                var resource = System.Windows.Application.GetResourceStream(new Uri(DefaultArtworkPath, UriKind.Relative));
                return resource != null ? resource.Stream : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static MediaHistoryItem CreateLocalItem(string title, string containerType, IAlbum artAlbum, int index, bool isShuffled)
        {
            Stream art = null;
            try
            {
                art = artAlbum != null ? artAlbum.GetThumbnail() : null;
            }
            catch (Exception)
            {
            }

            var item = new MediaHistoryItem { Title = title, Source = string.Empty, ImageStream = art ?? DefaultArt() };
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackType] = containerType;
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackItemName] = title;
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackItemStartIndex] = index.ToString(CultureInfo.InvariantCulture);
            item.PlayerContext[InitiatePlaybackKeys.InitiatePlaybackIsShuffled] = isShuffled.ToString(CultureInfo.InvariantCulture);
            return item;
        }

        private void Write(MediaHistoryItem item, InitiatePlaybackType containerType, int trackCount, int index, bool isShuffled, string trackName)
        {
            try
            {
                _mediaHistory.WriteRecentPlay(item);
                _mediaHistory.NowPlaying = item;
            }
            catch (Exception ex)
            {
                // The phone's history refuses items it can't show (no title or image); playback
                // goes on without it.
                Logger.Warning(this, "WriteRecentPlay: {0}", ex.Message);
            }

            _lastPlayed.SaveHistoryItem(item, containerType, trackCount, index, isShuffled, trackName);
        }

        private sealed class RecentTrackComparer : IEqualityComparer<IRecentTrack>
        {
            public bool Equals(IRecentTrack x, IRecentTrack y)
            {
                return SameTrack(x, y);
            }

            public int GetHashCode(IRecentTrack obj)
            {
                return ((obj.ArtistName ?? string.Empty).ToLowerInvariant() + "\u0001" + (obj.Name ?? string.Empty).ToLowerInvariant()).GetHashCode();
            }
        }
    }
}
