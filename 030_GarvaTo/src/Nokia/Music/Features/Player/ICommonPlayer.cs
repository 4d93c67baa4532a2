/*
 * Declares the shared player surface: transport controls that return tasks, a playlist provider
 * that can be set with optional immediate playback, seeking, the current item, position, duration
 * and state, and events for playlist changes, media loading and each transport action, which carry
 * the item and the position.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Playlists;

namespace Nokia.Music.Features.Player
{
    public interface ICommonPlayer
    {
        IPlaylistProvider CurrentPlaylistProvider { get; }

        event PlaylistItemDelegate PlaylistItemChanged;

        event PlaylistDelegate PlaylistChanged;

        event Action LoadingMedia;

        event Action<bool> LoadedMedia;

        event PlayPositionDelegate Playing;

        event PlayPositionDelegate Paused;

        event PlayPositionDelegate Stopped;

        event PlayPositionDelegate Completed;

        event PlayPositionDelegate SkippedForwards;

        event PlayPositionDelegate SkippedBackwards;

        TimeSpan PlayPosition { get; }

        TimeSpan MediaDuration { get; }

        IPlaylistItem CurrentPlaylistItem { get; }

        PlayerState PlayerState { get; }

        IThumbs Thumbs { get; }

        Task Stop();

        Task PlayPauseToggle();

        Task Pause();

        Task Play();

        Task SkipForward();

        Task SkipBackward();

        Task SetPlaylistAsync(IPlaylistProvider playlistProvider, bool beginPlayback = false);

        /// <summary>
        /// Takes the position as seconds in a double, while PlayPosition and MediaDuration are
        /// TimeSpans.
        /// </summary>
        void SetSeekPosition(double newSeekPosInSeconds);
    }
}
