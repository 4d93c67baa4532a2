/*
 * Disposable media player contract. Callers tune buffers, timeouts and volume, and drive playback
 * with Play, Pause, Stop and skips. They observe it through events for track requests, track
 * changes, state, errors, track end, playback start and BPM.
 */
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.Types;
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Playback
{
    public interface IMediaPlayer : IDisposable
    {
        /// <summary>
        /// CacheTrackRequested carries a TaskEventArgs, while the other events use TrackEventArgs,
        /// MediaPlayerEventArgs or plain EventArgs.
        /// </summary>
        event EventHandler<TaskEventArgs<IPlaylistItem>> CacheTrackRequested;
        event EventHandler<TrackEventArgs> PlaybackTrackRequested;
        event EventHandler<MediaPlayerEventArgs<IPlaylistItem>> CurrentTrackChanged;
        event EventHandler<MediaPlayerEventArgs<PlayerState>> StateChanged;
        event EventHandler<MediaPlayerEventArgs<MediaPlayerError>> Error;
        event EventHandler TrackEnd;
        event EventHandler PlaybackStarted;
        event EventHandler<MediaPlayerEventArgs<int>> BpmChanged;

        bool AutoPlay { get; set; }

        /// <summary>
        /// Buffer lengths and timeouts are plain ints, and this interface fixes no unit for them.
        /// </summary>
        int NetBufferLength { get; set; }
        int PlaybackBufferLength { get; set; }
        int NetPreBufferLength { get; set; }

        int ConnectionTimeout { get; set; }
        int ReadTimeout { get; set; }

        PlayerState State { get; }
        IPlaylistItem CurrentTrack { get; }
        bool HasTrack { get; }

        double CurrentTrackLength { get; }
        double CurrentPosition { get; set; }

        float Volume { get; set; }

        string CurrentLevel { get; }

        Task Restore();
        Task Play();
        void Pause();
        void Stop();
        Task SkipNext();
        Task SkipPrevious();
    }
}
