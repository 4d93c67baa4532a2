namespace Nokia.Music.Navigation
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Protocol;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Types;

    /// <summary>
    /// Interface to describe the initiation of playback for various content.
    /// </summary>
    public interface IInitiatePlayback 
    {
        /// <summary>
        /// The event which is raised when profile loading state changes.
        /// </summary>
        event EventHandler<EventArgs> ProfileLoadingStateChanged;

        /// <summary>
        /// Gets a value indicating whether a user profile is being loaded or not.
        /// </summary>
        bool ProfileLoading { get; }

        /// <summary>
        /// Initiates playback from a user profile with seed items.
        /// </summary>
        /// <param name="onErrorAction">The error action to execute.</param>
        /// <returns>A task.</returns>
        Task PlayMe(Action<MessageBoxResult> onErrorAction);

        /// <summary>
        /// Initiates playback from a mix.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <param name="onSuccess">Optional action to invoke after successfully fetching the mix.</param>
        /// <returns>A task.</returns>
        Task PlayMix(Mix mix, Action onSuccess = null);

        /// <summary>
        /// Initiates playback of offline mix me
        /// </summary>
        /// <param name="onErrorAction">The error action to execute.</param>
        /// <returns>A task.</returns>
        Task OfflinePlayMe(Action<MessageBoxResult> onErrorAction);

        /// <summary>
        /// Initiates playback of offline mix.
        /// </summary>
        /// <param name="mix">The mix.</param>
        /// <returns>A task.</returns>
        Task OfflineMix(Mix mix);
    }
}
