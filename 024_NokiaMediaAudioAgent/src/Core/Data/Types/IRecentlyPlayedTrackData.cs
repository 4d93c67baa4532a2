namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A recently played entry, capped by SlimRecentlyPlayedTrackList.
    /// </summary>
    public interface IRecentlyPlayedTrackData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        string ArtistName { get; set; }

        /// <summary>
        /// Artwork location stored as a string.
        /// </summary>
        string Artwork { get; set; }

        string EntityId { get; set; }

        /// <summary>
        /// A string key, unlike the integer ids of usage rows.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// The sort key used to decide which entries are trimmed first.
        /// </summary>
        DateTime LastPlayedDate { get; set; }

        string Name { get; set; }

        /// <summary>
        /// The name of the source of the track. That is the radio station, album, collection etc. that the track was playing from.
        /// </summary>
        string Origin { get; set; }

        /// <summary>
        /// Together with RadioInstanceId, points back to the radio track when there is one.
        /// </summary>
        int PlayIndex { get; set; }

        string RadioInstanceId { get; set; }
    }
}
