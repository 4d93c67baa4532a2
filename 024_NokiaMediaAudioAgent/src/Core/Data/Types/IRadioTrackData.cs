/*
 * Stored radio track record with change notification, tied to its station by RadioInstanceId and
 * placed within it by PlayIndex, which the repository also uses to fetch tracks and find the
 * highest index.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System;
    using System.ComponentModel;
    using Microsoft.Phone.BackgroundAudio;

    public interface IRadioTrackData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        string AlbumName { get; set; }

        string ArtistId { get; set; }

        string ArtistName { get; set; }

        Uri Artwork { get; set; }

        int Duration { get; set; }

        string EntityId { get; set; }

        Uri HighQualitySource { get; set; }

        string Name { get; set; }

        bool ParentalAdvisory { get; set; }

        int PlayIndex { get; set; }

        /// <summary>
        /// The instance Id of the radio station this track belongs to
        /// </summary>
        string RadioInstanceId { get; set; }

        string SessionId { get; set; }

        string ShareId { get; set; }
        
        Uri Source { get; set; }

        /// <summary>
        /// Takes the player controls to enable, whether a high quality source may be used, and the
        /// station name, and returns a background audio IAudioTrack.
        /// </summary>
        IAudioTrack ToAudioTrack(EnabledPlayerControls enabledPlayerControls, bool useHighQualityIfAvailable, string stationName);
    }
}
