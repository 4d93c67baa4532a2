namespace Nokia.Media.AudioAgent.Core.Player
{
    using System;
    using Microsoft.Phone.BackgroundAudio;

    /// <summary>
    /// Specifies the normal audio player used by the background agent
    /// </summary>
    public interface IBackgroundAudioPlayer
    {
        /// <summary>
        /// Raised after PlayerState changes.
        /// </summary>
        event EventHandler<EventArgs> PlayStateChanged;

        /// <summary>
        /// Setting it seeks within the current track.
        /// </summary>
        TimeSpan CurrentPosition { get; set; }

        TimeSpan Duration { get; }
        
        /// <summary>
        /// The last player error, or null when none.
        /// </summary>
        Exception Error { get; }

        /// <summary>
        /// This is the raw state and may lag; the UI reads PlayerStateUnsafe instead.
        /// </summary>
        PlayState PlayerState { get; }
        
        /// <summary>
        /// This is the quick state compared to PlayerState. We use this to send out state changes for the UI to react to. The PlayerState is the raw player state and can be delayed
        /// which is fine for our background-only logic, but not for the UI that listens to the PlayerState to determine what buttons to display.
        /// </summary>
        PlayState PlayerStateUnsafe { get; }

        /// <summary>
        /// Progress through the current track.
        /// </summary>
        double Progress { get; }

        /// <summary>
        /// When false, skip requests are not allowed.
        /// </summary>
        bool SkipEnabled { get; set; }

        /// <summary>
        /// This is the track that the player has been given to play next.
        /// </summary>
        /// <remarks>If it has not finished playing the current track, it will continue playing (or be paused appropriately) and use the new track when ready.
        /// Setting it to null will mean the player will stop when current track is complete.</remarks>
        IAudioTrack Track { get; set; }

        /// <summary>
        /// The player volume level.
        /// </summary>
        double Volume { get; set; }

        /// <summary>
        /// Clears current track from player. If the player is currently playing, it will play to the end and stop.
        /// </summary>
        void ClearTrack();

        /// <summary>
        /// Closes the player.
        /// </summary>
        void Close();

        void FastForward();

        void Pause();

        void Play();

        /// <summary>
        /// Prepares the player before it is first used.
        /// </summary>
        void PreBoot();

        void Rewind();

        /// <summary>
        /// Jumps to the given track index.
        /// </summary>
        void SetPlayIndex(int index);

        /// <summary>
        /// A null value turns repeat off.
        /// </summary>
        void SetRepeat(RepeatMode? repeatEnabled);

        /// <summary>
        /// The index gives the position of the current track in the new order.
        /// </summary>
        void SetShuffle(bool shuffledEnabled, int newIndex);

        /// <summary>
        /// Attaches tag data to the current track.
        /// </summary>
        void SetTag(TagData tag);
        
        void SkipNext();
        
        void SkipPrevious();

        void Stop();
    }
}
