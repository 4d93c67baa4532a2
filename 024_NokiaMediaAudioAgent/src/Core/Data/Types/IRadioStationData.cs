/*
 * Stored radio station record with change notification, carrying the station's play index, track
 * counts, initialisation status and playback mode, and able to convert itself to the IRadioStation
 * and Mix types.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System;
    using System.ComponentModel;
    using Nokia.Service.Media.Types.Radio;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Music.Types;

    public interface IRadioStationData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        string Artwork200x200 { get; set; }

        DateTime DateRefreshed { get; set; }

        RadioInitialisationStatus InitialisationStatus { get; set; }

        DateTime? LastListenedDate { get; set; }

        bool MvhNewListUpdated { get; set; }

        string Name { get; set; }

        bool ParentalAdvisory { get; set; }

        int PlayIndex { get; set; }

        RadioPlaybackMode PlaybackMode { get; set; }

        string RadioInstanceId { get; set; }

        RadioProviderType RadioType { get; set; }

        int TotalTrackCount { get; set; }

        int TracksRemaining { get; set; }

        IRadioStation AsStation();

        /// <summary>
        /// Both parameters are optional, so a plain call passes isOffline false and a null request.
        /// </summary>
        Mix AsMix(bool isOffline = false, IRadioRequestData request = null);
    }
}
