using Nokia.Media.AudioAgent.Core;
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// A live radio station session; it is disposable, so dispose it when done.
    /// </summary>
    public interface IRadioContext : IDisposable
    {
        event EventHandler<RadioErrorEventArgs> Error;

        event EventHandler<EventArgs> Initialised;

        string Artwork200x200 { get; }

        DateTime CreatedDate { get; }

        /// <summary>
        /// An expired context must be initialised again before playback.
        /// </summary>
        bool IsExpired { get; }

        bool IsInitialised { get; }

        /// <summary>
        /// Settable so the flag can be cleared once the updated list has been handled.
        /// </summary>
        bool MvhNewListUpdated { get; set; }

        string Name { get; }

        bool ParentalAdvisory { get; }

        RadioInitialisationStatus PlaybackInitialisationStatus { get; }

        RadioDataMode RadioDataMode { get; }

        string RadioInstanceId { get; }

        RadioPlaybackMode RadioPlaybackMode { get; }

        void Delete();

        /// <summary>
        /// Makes sure the queue holds tracks, requesting more if needed.
        /// </summary>
        void EnsureTracksExist();

        void Initialise();

        /// <summary>
        /// Attempts to create a new radio instance based on 
        /// an existing one.
        /// </summary>
        /// <param name="highQuality">
        /// When null this will use the current HQ status. Otherwise
        /// this will create either a HQ or non-HQ radio station.
        /// </param>
        void ReInitialise(bool? highQuality = null);
    }
}
