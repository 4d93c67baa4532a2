namespace Nokia.Media.AudioAgent.Core
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.AudioAgent.Core.Player;
    using Nokia.Media.AudioAgent.Core.Types;
    using Nokia.Music.Types;

    /// <summary>
    /// Defines a playlist used for playback either in a radio-style format or BackgroundAudio track format
    /// </summary>
    public interface IPlaylistProvider
    {
        /// <summary>
        /// Raised when the provider cannot supply track data; the RadioError in the event args says
        /// why.
        /// </summary>
        event EventHandler<RadioErrorEventArgs> DataError;

        /// <summary>
        /// Gets a value indicating whether provider is a shared mix provider
        /// </summary>
        bool IsSharedMix { get; }

        /// <summary>
        /// Gets a value indicating whether network connection required
        /// </summary>
        bool RequiresNetworkConnection { get; }

        /// <summary>
        /// Gets or sets the playback rules used by the provider in dealing with restrictions on track download, playback etc
        /// </summary>
        IPlaybackRules Rules { get; set; }

        /// <summary>
        /// Gets or sets the station Id
        /// </summary>
        string StationId { get; set; }

        /// <summary>
        /// Gets or sets the StationProvider used by the playlist provider to retrieve and prefetch tracks from storage or the service
        /// </summary>
        IStationProvider StationProvider { get; set; }

        /// <summary>
        /// Gets the track list
        /// </summary>
        IEnumerable<IAudioTrack> TracksList { get; }

        /// <summary>
        /// The mix this provider plays, for the foreground app's use.
        /// </summary>
        Mix Mix { get; }

        /// <summary>
        /// Sets all non-complete radio usages to complete
        /// </summary>
        void CompleteRadioUsages();

        /// <summary>
        /// Create a user event based on the current playback state
        /// </summary>
        /// <param name="player">The currently playing player</param>
        /// <param name="action">The action to record</param>
        /// <param name="includePosition">If true, player information will be attached to the user event</param>
        /// <returns>The user event object</returns>
        Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true);

        /// <summary>
        /// Gets a copy of the first track stored for initial playback preview
        /// </summary>
        /// <param name="playIndex">if specified, will return the track with the specified index</param>
        /// <returns>A copy of the first track stored</returns>
        Task<IRadioTrackData> GetFirstTrack(int playIndex = -1);

        /// <summary>
        /// Give the specified track the chance to object to being played. Normally due to it's being expired, or its filesize being too large now we know better
        /// </summary>
        /// <param name="tag">the track to decide to play or not to play</param>
        /// <returns>Result of playback availability</returns>
        RadioError IsValidForPlayback(TagData tag);

        /// <summary>
        /// Logs a user event based on the current playback state
        /// </summary>
        /// <param name="player">The currently playing player</param>
        /// <param name="action">The action to record</param>
        /// <returns>A task representing the operation</returns>
        Task LogUserEventAsync(IBackgroundAudioPlayer player, UserEventAction action);

        /// <summary>
        /// Record a play of the specified track
        /// </summary>
        /// <param name="track">The track to record playback for</param>
        /// <returns>Result of recording this playback</returns>
        Task<RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track);

        /// <summary>
        /// Checks to see whether the specified track should be refreshed or removed from storage. 
        /// This is primarily where we tell tracks when playback is largely done that they should now
        /// be purged from storage.
        /// </summary>
        /// <param name="tag">the track to consider removing from storage</param>
        /// <returns>True if we allow it to start playback, false if not</returns>
        bool ReplaceMe(TagData tag);

        /// <summary>
        /// Started playing the specified a track
        /// </summary>
        /// <param name="tag">The track that started playing</param>
        void TrackPlayed(TagData tag);

        /// <summary>
        /// Try to get the next track. If there is no next track available try to fetch more.
        /// </summary>
        /// <param name="currentTrack">current track</param>
        /// <param name="direction">indicate if we want to skip forward or backward</param>
        /// <param name="loop">Indicates whether we are repeating the track index</param>
        /// <returns>This function will return null when there are no more tracks</returns>
        Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop);

        /// <summary>
        /// Updates the playback information for the radio usage, including seconds played and skipped state.
        /// </summary>
        /// <param name="player">The player which contains the playback information.</param>
        /// <param name="endReason">Why the playback was stopped</param>
        Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason);
    }
}
