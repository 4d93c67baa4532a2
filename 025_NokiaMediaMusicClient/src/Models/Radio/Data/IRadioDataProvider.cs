using Nokia.Media.AudioAgent.Core;
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    /// <summary>
    /// Fetches radio station data and tracks from the service.
    /// </summary>
    public interface IRadioDataProvider
    {
        /// <summary>
        /// Fires when there is an error making a request to
        /// <see cref="IRadioDataProvider.Initialise"/>.
        /// </summary>
        event EventHandler<RadioErrorEventArgs> Error;

        /// <summary>
        /// Fires when radio station data has been initialised.
        /// </summary>
        event EventHandler<EventArgs> Initialised;

        /// <summary>
        /// Represents the artwork for a radio station.
        /// </summary>
        string Artwork200x200 { get; }

        /// <summary>
        /// When the station data was last refreshed.
        /// </summary>
        DateTime DateRefreshed { get; }

        /// <summary>
        /// Settable so the status can be reset outside the provider.
        /// </summary>
        RadioInitialisationStatus InitialisationStatus { get; set; }

        /// <summary>
        /// Set when the station's track list has been updated.
        /// </summary>
        bool MvhNewListUpdated { get; }

        string Name { get; }

        /// <summary>
        /// True when the station carries a parental advisory.
        /// </summary>
        bool ParentalAdvisory { get; }

        /// <summary>
        /// Identifies the playback mode your current radio instance is created for.
        /// </summary>
        RadioPlaybackMode PlaybackMode { get; }

        /// <summary>
        /// The data mode, such as streaming or offline, that the data was fetched for.
        /// </summary>
        RadioDataMode RadioDataMode { get; }

        /// <summary>
        /// Represents the instance id of the radio station.
        /// </summary>
        string RadioInstanceId { get; }

        /// <summary>
        /// True while a track request is in progress; check it before asking for more tracks.
        /// </summary>
        bool RequestRadioTracksInProgress { get; }

        /// <summary>
        /// Number of tracks not yet played; when it runs low, request more tracks.
        /// </summary>
        int TracksRemaining { get; }

        /// <summary>
        /// Initialises a new instance of a radio station.
        /// </summary>
        void Initialise(RadioDataRequestSettings requestSettings);

        /// <summary>
        /// Attempts to create a new instance of a radio station.
        /// </summary>
        void Reinitialise(RadioDataRequestSettings requestSettings);

        /// <summary>
        /// Attempts to request a new set of tracks for the active radio station.
        /// </summary>
        void RequestRadioStationTracks();
    }
}
