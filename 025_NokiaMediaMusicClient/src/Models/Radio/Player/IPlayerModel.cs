/*
 * Drives the app's player for radio stations, mixes and local media: the current station and
 * track, shuffle, repeat and skip limits, transport commands and user event creation. Callers
 * follow changes through the events and read current values from the properties. The model is
 * disposable.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.MusicClient.Models.PlayHistory;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using System;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundAudio;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    public interface IPlayerModel : IDisposable
    {
        event EventHandler<EventArgs> ActiveSongChanged;
        event EventHandler<EventArgs> PlayInitiated;

        /// <summary>
        /// Fires when the players state changes to playing.
        /// Note: This is only fired when the user manually changes
        /// the player state. I.e. the state changes to pause,
        /// buffering, etc. will not fire this event.
        /// </summary>
        event EventHandler<PlaybackStartedEventArgs> PlaybackStarted;
        event EventHandler<EventArgs> PlayerStateChanged;
        event EventHandler<EventArgs> SkipStateChanged;
        event EventHandler<EventArgs> Skipping;
        event EventHandler<StationChangedEventArgs> StationChanged;
        event EventHandler<EventArgs> StationLoadingStateChanged;

        /// <summary>
        /// Exposes the current track as a radio queue entry.
        /// </summary>
        RadioQueueEntry ActiveSong { get; }

        Mix CurrentStation { get; }

        bool HasActiveRadioInstance { get; }

        bool IsOffline { get; }

        /// <summary>
        /// This value is nullable, so a repeat mode may be absent.
        /// </summary>
        RepeatMode? IsRepeating { get; set; }

        bool IsShuffled { get; set; }

        bool IsStationLoading { get; }

        bool IsValid { get; }

        int MaxSkipsAllowed { get; }

        TimeSpan PlayPosition { get; }

        /// <summary>
        /// Unlike the now-playing model's nullable percentage, this one is a plain double.
        /// </summary>
        double PlayPositionPercentage { get; }

        IPlaylistProvider Playlist { get; }

        string RadioInstanceId { get; }

        string RadioStationName { get; }

        MusicSourceType RadioType { get; }

        bool SkipForwardEnabled { get; }

        bool SkipLimitReached { get; }

        PlayState State { get; }

        bool StationParentalAdvisory { get; }

        Task ChangePlayIndex(int trackIndex);

        /// <summary>
        /// This call is asynchronous, and includePosition defaults to true.
        /// </summary>
        Task<UserEvent> CreateUserEvent(UserEventAction userAction, bool includePosition = true);

        void DeactivateRadioStation();

        void FastForward();

        void Pause();

        void Play();

        /// <summary>
        /// The local media overload returns a bool synchronously, while the station overloads
        /// return tasks. parentMediaId defaults to null.
        /// </summary>
        bool Play(LocalMediaPlaybackType type, ulong mediaId, bool isShuffled, int startIndex, ulong? parentMediaId = null);

        /// <summary>
        /// Uses the same HistorySettings enum as the playback initiation model.
        /// </summary>
        Task PlayRadioStation(Mix station, Nokia.Media.MusicClient.Models.InitiatePlayback.HistorySettings historySettings);

        /// <summary>
        /// Preview stations take no history settings.
        /// </summary>
        Task PlayRadioStation(PreviewRadioStation station);

        void PreBoot();

        void Rewind();

        void SkipNext();

        void SkipPrevious();

        void Stop();

        void SyncBackgroundPlayerTrack();
    }
}
