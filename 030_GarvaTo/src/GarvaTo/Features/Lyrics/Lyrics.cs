using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Lyrics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Lyrics;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace GarvaTo.Features.Lyrics
{
    /// <summary>
    /// Lifecycle of lyrics for the current track. It starts as Uninitialised and moves to another
    /// state only after Populate.
    /// </summary>
    public enum LyricsState
    {
        /// <summary>
        /// Lyrics service may or may not be enabled, but nothing
        /// is loaded
        /// </summary>
        Uninitialised,

        /// <summary>
        /// The user is not signed in, or the user is not
        /// entitled to music with lyrics. The lyrics feature will see
        /// any track with no signed in user, or the user not entitled to
        /// any lyric synced track to be in this state.
        /// </summary>
        Snippet,

        /// <summary>
        /// The user has loaded unsynced lyrics for a song.
        /// </summary>
        Available,

        /// <summary>
        /// The user has loaded synced lyrics for a song.
        /// </summary>
        Synced, 

        /// <summary>
        /// Lyrics for the current track are unavailable for whatever reason
        /// </summary>
        Unavailable
    }

    /// <summary>
    /// Represents the current state of lyrics for a track.
    /// LyricCollection, ActiveLyricIndex and LyricsState will update
    /// after invoking Populate.
    /// </summary>
    public interface ILyrics : INotifyPropertyChanged
    {
        /// <summary>
        /// Enabling serialisation means that in the event cached lyrics are loaded,
        /// they save back at some stage. This is only required if the primary
        /// and secondary lyrics serialisers are different (i.e. primary is out of process).
        /// </summary>
        /// <param name="serialiser">The serialiser to be used</param>
        void EnableSerialisation(ISerialiser serialiser);
        
        /// <summary>
        /// The current collection of lyrics for the track
        /// </summary>
        ILyricCollection LyricCollection { get; }

        /// <summary>
        /// The current highlighted index of lyric
        /// </summary>
        int ActiveLyricIndex { get; }

        /// <summary>
        /// The state of lyrics for the current track
        /// </summary>
        LyricsState LyricsState { get; }

        /// <summary>
        /// Clears the lyrics (sets state to uninitialised
        /// </summary>
        void Clear();

        /// <summary>
        /// Begins loading lyrics for the track provided
        /// </summary>
        /// <param name="request">The request to load lyrics for</param>
        /// <param name="isUserSignedIn">Whether the user is signed in</param>
        Task Populate(LyricsRequest request, bool isUserSignedIn);

        /// <summary>
        /// Checks whether the current loaded track is the same as
        /// the track provided
        /// </summary>
        /// <param name="request">The request to compare with</param>
        /// <param name="ignoreEntitlement">The state of Entitled counts for comparison. Ignored if null</param>
        /// <returns>True if the track is the same (including entitlement)</returns>
        bool IsCurrentLoadedLyrics(LyricsRequest request, bool ignoreEntitlement);

        /// <summary>
        /// Enables the lyrics feature (used to control whether lyrics get updated)
        /// </summary>
        /// <param name="enable">Whether to enable the feature</param>
        void SetEnabledState(bool enable);

        /// <summary>
        /// Details about the current lyrics provider used in the lyrics feature
        /// </summary>
        string LyricsProvider { get; }

        /// <summary>
        /// The active lyric index has been updated. This is useful for renderers
        /// to know when they need to get a new visible range and start rendering
        /// again.
        /// </summary>
        event Action ActiveLyricUpdated;
    }
}
