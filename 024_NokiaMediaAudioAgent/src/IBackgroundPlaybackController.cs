using System;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core.Player;

namespace Nokia.Media.AudioAgent
{
    /// <summary>
    /// Receives the background audio agent callbacks and returns tasks for asynchronous handling.
    /// </summary>
    public interface IBackgroundPlaybackController
    {
        /// <summary>
        /// Called when playback is canceled.
        /// </summary>
        /// <returns>Async task</returns>
        Task OnCancel();

        /// <summary>
        /// Signals any error that might occur during playback.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="track">The track during the error.</param>
        /// <param name="isFatal">True if the error is fatal.</param>
        /// <param name="error">The error associated with the playback.</param>
        /// <returns>Async Task</returns>
        Task OnError(IBackgroundAudioPlayer player, IAudioTrack track, bool isFatal, Exception error);

        /// <summary>
        /// Signals when the PlayState changes.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="track">The track associated with the state change.</param>
        /// <param name="playState">The new state value.</param>
        /// <returns>Async Task</returns>
        Task OnPlayStateChanged(IBackgroundAudioPlayer player, IAudioTrack track, PlayState playState);

        /// <summary>
        /// Signals when a user action took place.
        /// </summary>
        /// <param name="player">The player.</param>
        /// <param name="track">The track associated with the action.</param>
        /// <param name="action">The action taken.</param>
        /// <param name="param">Any parameters.</param>
        /// <returns>Async Task</returns>
        Task OnUserAction(IBackgroundAudioPlayer player, IAudioTrack track, UserAction action, object param);
    }
}
