/*
 * Describes a recently played track with its artist, artwork, entity id, origin and date. Only
 * Artwork can be set.
 */
using System;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    public interface IRecentTrack
    {
        string ArtistName { get;  }
        string Artwork { get; set; }
        string EntityId { get; }
        bool IsLocalMedia { get; }
        bool IsRadioTrack { get; }
        DateTime LastPlayedDate { get; }
        string Name { get; }
        string Origin { get; }
        string OriginText { get; }
    }
}
